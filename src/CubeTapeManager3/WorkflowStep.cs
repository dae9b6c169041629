/*
 * Describes one step of a workflow as a serialisable node: the step kind, a short display name,
 * the step to go to next for each input event, and a DFDIndex byte. Step members carry fixed
 * numbers, so transitions are stored and exchanged as those numbers, while the mask constants give
 * bit patterns for step customisation values. Names pass through the Name setter, which limits
 * them to 16 characters, and DeepCopy builds an independent copy through the constructor.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.ComponentModel;

using ELRITRA;

namespace CubeTapeManager3
{
	/// <summary>
	/// Serialised data must carry this contract name and namespace to be read back into this type.
	/// </summary>
	[DataContract(Name="WorkflowStep", Namespace="http://ParcelTool.CubeTape.WorkflowStep")]
	public class WorkflowStep : IExtensibleDataObject
	{
		/// <summary>
		/// Members after an explicit number count up by one: generic steps run 0x01 to 0x10 with
		/// last_generic 0x11, DRAVARIO steps 0x14 to 0x17, and ExitApp 0x1E is followed by
		/// WFS_SkipStep 0x1F, WFS_StepBack 0x20 and NotImplemented 0x21. Inserting or reordering
		/// members shifts these numbers.
		/// </summary>
		public enum Step : int
		{
			None = 0x00,
			[Description("Get Barcode")]
			BarcodeRead = 0x01,
			[Description("Display Barcode")]
			BarcodeDisplay,
			[Description("Scan and/or Measure")]
            ScanMeasure,
            [Description("Get Length")]
            LengthMeasure,
            [Description("Get Width")]
            WidthMeasure,
            [Description("Get Height")]
            HeightMeasure,
            [Description("Review Dimensions ")]
            DimensionsReview,
            [Description("Get Pieces")]
            EnterQty,
            [Description("Get Weight")]
            GetWeight,
			[Description("Record Complete")]
			RecordComplete,
			[Description("Record Upload")]
			RecordUpload,
			[Description("Send Record Header")]
			RecordHdrOutput,
			[Description("Send Batch Record")]
			RecordOutput,
			[Description("Send (One) Record")]
			SendFormatted,
			[Description("Scan Operator ID")]
			OperatorID,
			[Description("Get MAWB (Master Airway Bill)")]
			GetMAWB,
			last_generic,
			[Description("DRAVARIO Scan")]
			DRAVARIOBarcodeRead = 0x14,
			[Description("DRAVARIO Display")]
			DRAVARIOBarcodeDisplay,
			DRAVARIOVerify,
			DRAVARIO_last,
		   
			last_app_specific = 0x18,
            ExitApp = 0x1e,
			WFS_SkipStep,
            WFS_StepBack,
            NotImplemented,
		};

        /// <summary>
        /// Upper bound on Name, enforced by its setter.
        /// </summary>
        public const int MaxNameLength = 16;

        // Customisation values of a task's steps. The low byte of a value with OutputDataSetMask
        // set is the data format id; the "step off" values are all 0xFFFF.
        public const ushort ProgramIDMask = 0x00FF;
        public const ushort OutputDataSetMask = 0x8000;
        public const ushort RecordBatchMask = 0x4000;
        /// <summary>
        /// The dimension measure values are separate bits (0x0001, 0x0100, 0x0200, 0x0400), so they
        /// can be combined, e.g. 0x0301 for enable, volume and dim weight.
        /// </summary>
        public const ushort DimensionMeasureEnableMask = 0x0001;
        public const ushort DimensionMeasureVolumeMask = 0x0100;
        public const ushort DimensionMeasureDimWeightMask = 0x0200;
        public const ushort DimensionMeasureConfirmMask = 0x0400;
        /// <summary>
        /// Same value, 0x0001, as DimensionMeasureEnableMask.
        /// </summary>
        public const ushort OperatorHasOperatorIDMask = 0x0001;
        public const ushort ScanCountMask = 0xFFFF;
        public const ushort ScanMeasureMask = 0xFFFF;
        public const ushort EnterQuantityMask = 0xFFFF;
        public const ushort GetWeightMask = 0xFFFF;
        public const ushort DimensionScanMask = 0xFFFF;
        public const ushort OperatorMask = 0xFFFF;
        public const ushort GetMAWBNoScanMask = 0xFFFF;
        public const ushort RecordWeighMeasureReadNoScanMask = 0xFFFF;
        public const ushort DRAVARIOScanMask = 0xFFFF;
		/// <summary>
		/// The step kind; Description and the initial Name are derived from it.
		/// </summary>
		[DataMember]
		public Step ID;
		private string _Name;
		[DataMember]
		public Step OnMeasure;
		[DataMember]
		public Step OnScan;
		[DataMember]
		public Step OnDown;
		[DataMember]
		public Step OnBack;
		[DataMember]
		public Step OnRight;
        [DataMember]
        public Step OnImmediate;
		[DataMember]
		public Step SkipBack;
		[DataMember]
		public Step SkipFwd;
        /// <summary>
        /// Not set by the constructor, so it starts at 0; DeepCopy carries it over.
        /// </summary>
        [DataMember]
        public byte DFDIndex;

		/// <summary>
		/// Trims NUL, 'ÿ', blanks and line breaks from both ends, then keeps at most 16 characters;
		/// e.g. a 20-character name keeps its first 16.
		/// </summary>
		[DataMember]
		public string Name
		{
			get { return _Name; }
            set
            {
                // truncate incoming string
                _Name = value.Trim(new char[] { '\0', 'ÿ', ' ', '\r', '\n' });
                if ( _Name.Length > MaxNameLength ) _Name = _Name.Substring(0, MaxNameLength);
            }
		}

		/// <summary>
		/// Computed from ID on every read; not stored or serialised.
		/// </summary>
		public string Description
		{
			get { return this.ID.ToDescriptionString(); }
		}

        /// <summary>
        /// Name is set from the ID's description text, passed through the Name setter's trimming
        /// and 16-character limit; every transition not given stays Step.None.
        /// </summary>
        public WorkflowStep(Step id, string name, Step on_measure = Step.None, Step on_scan = Step.None, Step on_down = Step.None, Step on_back = Step.None, Step on_right = Step.None, Step on_immediate = Step.None, Step skip_back = Step.None, Step skip_fwd = Step.None)
		{
			this.ID = id;
			this.Name = id.ToDescriptionString();
            this.OnMeasure = on_measure;
            this.OnScan = on_scan;
            this.OnDown = on_down;
			this.OnBack = on_back;
			this.OnRight = on_right;
            this.OnImmediate = on_immediate;
			this.SkipBack = skip_back;
			this.SkipFwd = skip_fwd;
		}

		/// <summary>
		/// Prints ID as a number and the transitions as enum names; DFDIndex is not included.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			sb.AppendFormat("ID:{0} ", (int)this.ID);
			sb.AppendFormat("Name:'{0}' ", this.Name);
			sb.AppendFormat("OnMeasure:{0}, ", OnMeasure);
			sb.AppendFormat("OnScan:{0}, ", OnScan);
			sb.AppendFormat("OnDown:{0}, ", OnDown);
			sb.AppendFormat("OnBack:{0}, ", OnBack);
			sb.AppendFormat("OnRight:{0}, ", OnRight);
            sb.AppendFormat("OnImmediate:{0}, ", OnImmediate);
			sb.AppendFormat("SkipBack:{0}, ", SkipBack);
			sb.AppendFormat("SkipFwd:{0}, ", SkipFwd);

			return ( sb.ToString() );
		}

        /// <summary>
        /// The copy shares no mutable state with the source, as every copied member is an enum, a
        /// byte or a string; ExtensionData is not copied.
        /// </summary>
        public static WorkflowStep DeepCopy( WorkflowStep objectToClone )
        {
            // All transitions and the data format index are copied from the source, but the name
            // is taken from the step's description, not the source's Name.
            return new WorkflowStep( objectToClone.ID, objectToClone.Name, Step.None, Step.None, Step.None, Step.None, Step.None, Step.None, Step.None, Step.None)
            {
                OnMeasure = objectToClone.OnMeasure,
                OnScan = objectToClone.OnScan,
                OnDown = objectToClone.OnDown,
                OnBack = objectToClone.OnBack,
                OnRight = objectToClone.OnRight,
                OnImmediate = objectToClone.OnImmediate,
                SkipBack = objectToClone.SkipBack,
                SkipFwd = objectToClone.SkipFwd,
                DFDIndex = objectToClone.DFDIndex
            };
        }

		#region IExtensibleDataObject Members
        private ExtensionDataObject extensionDataObjectValue;
		public System.Runtime.Serialization.ExtensionDataObject ExtensionData
		{
			get
			{
				return this.extensionDataObjectValue;
			}
			set
			{
				this.extensionDataObjectValue = value;
			}
		}
		#endregion
	};
}
