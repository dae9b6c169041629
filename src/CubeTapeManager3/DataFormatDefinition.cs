/*
 * Describes one output data format as an ordered list of Field codes that is cut short at
 * Field.End. From that list it builds a readable description or a sample of the output. Between
 * SeparatorCustom and SeparatorCustomEnd, the list holds the user's own separator characters as
 * raw character codes. Both renderers therefore keep a flag while walking the list and print those
 * entries as characters. For data-contract serialization, the list travels as a private byte
 * array, so each Field value must fit in one byte. DeepCopy gives an instance with its own list,
 * so edits do not reach the source.
 */
#define TRACE
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using ELRITRA;
using System.Runtime.Serialization;

namespace CubeTapeManager3 {
    [DataContract]
    public class DataFormatDefinition : IExtensibleDataObject {

        public const int MaxFormatDefinitions = 20;
        public const int MaxFormatLength = 40;

        // maximum length allowed for the user's separator characters between fields
        // (between the start/end tags)
        public const int MaxCustomFieldSeparatorLength = 20;

        /// <summary>
        /// ID is the only stored identity, and Name is just its decimal text, e.g. ID 3 gives Name
        /// "3".
        /// </summary>
        [DataMember]
        public byte ID;
        public string Name {
            get { return ID.ToString(); }
        }
        [DataMember]
        private byte[] ByteFormat {
            get {
                // A fresh array is built on every read, so changing the returned array does not
                // alter Format.
                var array = new byte[Format.Count];
                // i is a byte, so indexing stays correct only for lists of up to 256 entries.
                byte i = 0;
                foreach (Field f in Format)
                    array[i++] = (byte)f;
                return array;
            }
            set {
                // The data-contract serializer can set this without running a constructor, so
                // Format may still be null here and is created on demand.
                if (Format == null) {
                    Format = new List<Field>();
                }
                // Clearing first makes the setter replace the list rather than append to it.
                Format.Clear();
                foreach (byte f in value)
                    Format.Add((Field)f);
            }
        }

        public List<Field> Format;

        public string FormatToString() {
            var s = new StringBuilder();

            // An empty list prints "(none)", but a list holding only End prints an empty string.
            if (Format.Count == 0) {
                s.Append("(none)");
                return s.ToString();
            }

            bool custom_separator = false;
            foreach (Field f in Format) {
                // Entries after End are never printed.
                if (f == Field.End)
                    break;

                if (f == Field.SeparatorCustom) {
                    custom_separator = true;
                    // The start and end markers print their description with no trailing space, so
                    // custom characters sit directly against them. For example, Barcode,
                    // SeparatorCustom, '|', SeparatorCustomEnd gives "<barcode> <start>|<end>".
                    s.AppendFormat("{0}", f.ToDescriptionString());
                } else if (f == Field.SeparatorCustomEnd) {
                    custom_separator = false;
                    s.AppendFormat("{0}", f.ToDescriptionString());
                } else if (custom_separator) {
                    // user's own separator characters are stored as raw character codes
                    s.AppendFormat("{0}", (char)f);
                } else {
                    // add a nice visual spacer in the format string
                    s.AppendFormat("{0} ", f.ToDescriptionString());
                }
            }
            return s.ToString();
        }

        // produces an example of the final output string.
        public string FormatToExampleString() {
            // The flag is cleared before the check and set after appending. The markers therefore
            // go through FieldToExampleString, which returns "" for them, and only entries
            // strictly between them print as characters. For example, Length, SeparatorCustom,
            // '#', SeparatorCustomEnd, Width gives "1170#1170".
            bool custom_separator = false;
            var s = new StringBuilder();
            foreach (Field f in Format) {
                if (f == Field.End) { break; }
                if (f == Field.SeparatorCustomEnd) { custom_separator = false; }
                if (custom_separator) {
                    s.AppendFormat("{0}", (char)f);
                } else {
                    s.Append(FieldToExampleString(f));
                }
                if (f == Field.SeparatorCustom) { custom_separator = true; }
            }
            return s.ToString();
        }

        private string FieldToExampleString(Field f) {
            switch(f) {
                case Field.Barcode: return "BC11111";
                case Field.Barcode2: return "BC22222";
                case Field.Barcode3: return "BC33333";
                case Field.Length: return "1170";
                case Field.Width: return "1170";
                case Field.Height: return "560";
                case Field.Weight: return "12.35 kg";
                case Field.Units: return "mm";
                case Field.Pieces: return "3";
                case Field.DimensionalWeight: return "500";
                case Field.Volume: return "73.45";
                case Field.OperatorID: return "Op123";
                case Field.DeviceID: return "CSN110-13320001";
                // The date fields read the current clock, so the example changes from minute to
                // minute.
                case Field.RTC_Full: return System.DateTime.Now.ToString("yyyy/MM/dd HH:mm");
                case Field.RTC_Date: return System.DateTime.Now.ToString("yyyy/MM/dd");
                case Field.RTC_Time: return System.DateTime.Now.ToString("HH:mm");

                case Field.SeparatorComma: return ",";
                // Control separators show as visible tokens such as "{tab}" instead of the real
                // characters.
                case Field.SeparatorTab: return "{tab}";
                case Field.SeparatorCR: return "{cr}";
                case Field.SeparatorLF: return "{lf}";

                case Field.SeparatorID1: return "ID1=";
                case Field.SeparatorID2: return "ID2=";
                case Field.SeparatorID3: return "ID3=";
                case Field.SeparatorLength: return "LL=";
                case Field.SeparatorWidth: return "WW=";
                case Field.SeparatorHeight: return "HH=";
                case Field.SeparatorWeight: return "WT=";
                case Field.SeparatorUnits: return "UN=";
                case Field.SeparatorPieces: return "PC=";
                case Field.SeparatorDimensionalWeight: return "DW=";
                case Field.SeparatorVolume: return "VV=";
                case Field.SeparatorDeviceID: return "SN=";
                case Field.SeparatorOperatorID: return "OP=";
                case Field.SeparatorRTC: return "DT=";

                case Field.SeparatorStar: return "*";
                case Field.SeparatorSlash: return "/";

                // The markers add nothing, because the caller prints the custom characters between
                // them.
                case Field.SeparatorCustom: return "";
                case Field.SeparatorCustomEnd: return "";
                // Any other code yields nothing. This includes End and any raw character code met
                // outside a custom block.
                default: return "";
            }
        }

        public DataFormatDefinition(int id = -1) {
            // The default -1 becomes 255 after the cast to byte.
            ID = (byte)id;
            Format = new List<Field>();
        }

        public DataFormatDefinition(int id, List<Field> format) {
            ID = (byte)id;
            // TRACE is defined at the top of the file, so this check is compiled in. The caller's
            // list is kept by reference, so later changes the caller makes show up here.
            Trace.Assert(format.Count <= MaxFormatLength);
            Format = format;
        }

        public override String ToString() {
            var s = new StringBuilder();

            s.AppendFormat("ID:{0} ", ID);
            s.Append(FormatToString());

            return s.ToString();
        }

        #region IExtensibleDataObject member
        private ExtensionDataObject extensionDataObjectValue;
        public ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataObjectValue;
            }
            set {
                this.extensionDataObjectValue = value;
            }
        }
        #endregion

        /// <summary>
        ///in order to avoid trouble caused by reference to same objects, do a deep copy
        /// </summary>
        /// <param name="objectToClone"></param>
        /// <returns></returns>
        public static DataFormatDefinition DeepCopy(DataFormatDefinition objectToClone) {
            // Field is an enum, so copying the entries one by one gives a fully independent list.
            // ExtensionData is not carried over to the copy.
            var tmp = new DataFormatDefinition(objectToClone.ID);
            tmp.Format = new List<Field>();
            foreach (Field f in objectToClone.Format) {
                tmp.Format.Add(f);
            }
            return tmp;
        }
    }
}
