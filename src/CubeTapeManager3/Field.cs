/*
 * Names the codes that describe an output format: each data field and each separator or label has
 * a numeric code, and the First/Last members mark the edges of each group. All values fit in
 * 0–255. The Description attributes hold display text where the member name is not enough, such as
 * "{WT=}" for the weight label.
 */
namespace CubeTapeManager3
{

    /// <summary>
    /// Two code sets with explicit values 0 and 1, so the numbers stay fixed if members are
    /// reordered.
    /// </summary>
    public enum CodeSet
    {
        CodeA = 0,
        CodeB = 1
    }

    public enum Field
    {
        /// <summary>
        /// End, FieldFirst and Null all equal 0, so they cannot be told apart at run time.
        /// Enum.ToString on 0 may return any one of these names.
        /// </summary>
        End = 0,
        FieldFirst = 0,
        Barcode = 1,

        Barcode2 = 2,

        Barcode3 = 3,

        Length = 4,

        Width = 5,

        Height = 6,

        Weight = 7,

        Units = 8,

        Pieces = 9,

        [System.ComponentModel.Description("Dimensional Weight")]
        DimensionalWeight = 10,

        Volume = 11,

        [System.ComponentModel.Description("Operator ID")]
        OperatorID = 12,

        [System.ComponentModel.Description("Device ID")]
        DeviceID = 13,

        [System.ComponentModel.Description("Date & Time")]
        RTC_Full = 14,

        [System.ComponentModel.Description("Date")]
        RTC_Date = 15,

        [System.ComponentModel.Description("Time")]
        RTC_Time = 16,

        /// <summary>
        /// FieldLast (17) is one above RTC_Time (16). A test such as value &gt; FieldFirst
        /// &amp;&amp; value &lt; FieldLast therefore admits exactly the field codes 1 through 16.
        /// </summary>
        FieldLast = 17,


        /// <summary>
        /// SeparatorFirst (64) sits just below SeparatorComma (65), bounding the separator and
        /// label codes 65–84.
        /// </summary>
        SeparatorFirst = 64,

        [System.ComponentModel.Description("{comma}")]
        SeparatorComma = 65,

        [System.ComponentModel.Description("{tab}")]
        SeparatorTab = 66,

        [System.ComponentModel.Description("{cr}")]
        SeparatorCR = 67,

        [System.ComponentModel.Description("{lf}")]
        SeparatorLF = 68,

        [System.ComponentModel.Description("{ID1=}")]
        SeparatorID1 = 69,

        [System.ComponentModel.Description("{ID2=}")]
        SeparatorID2 = 70,

        [System.ComponentModel.Description("{ID3=}")]
        SeparatorID3 = 71,

        [System.ComponentModel.Description("{LL=}")]
        SeparatorLength = 72,

        [System.ComponentModel.Description("{WW=}")]
        SeparatorWidth = 73,

        [System.ComponentModel.Description("{HH=}")]
        SeparatorHeight = 74,

        [System.ComponentModel.Description("{WT=}")]
        SeparatorWeight = 75,

        [System.ComponentModel.Description("{UN=}")]
        SeparatorUnits = 76,

        [System.ComponentModel.Description("{PC=}")]
        SeparatorPieces = 77,

        [System.ComponentModel.Description("{DW=}")]
        SeparatorDimensionalWeight = 78,

        [System.ComponentModel.Description("{VV=}")]
        SeparatorVolume = 79,

        [System.ComponentModel.Description("{SN=}")]
        SeparatorDeviceID = 80,

        [System.ComponentModel.Description("{OP=}")]
        SeparatorOperatorID = 81,

        [System.ComponentModel.Description("{DT=}")]
        SeparatorRTC = 82,

        [System.ComponentModel.Description("* {star}")]
        SeparatorStar = 83,

        [System.ComponentModel.Description("/ {slash}")]
        SeparatorSlash = 84,

        /// <summary>
        /// SeparatorCustom (128) and SeparatorCustomEnd (129) are separate from the 65–84 run.
        /// Their descriptions "{{" and "}}" read as the opening and closing marks of custom text.
        /// </summary>
        [System.ComponentModel.Description("{{")]
        SeparatorCustom = 128,

        [System.ComponentModel.Description("}}")]
        SeparatorCustomEnd = 129,

        /// <summary>
        /// Null ends a format read from the device and is kept; NotDefined (0xFF) ends it and is not.
        /// </summary>
        Null = 0,

        NotDefined = 0xFF,

        /// <summary>
        /// SeparatorLast (130) is one above SeparatorCustomEnd (129), so it bounds the custom codes
        /// as well. Codes 85–127 have no member.
        /// </summary>
        SeparatorLast = 130

    }
}
