/*
 * Holds one measurement from a saved batch and moves it between three forms. It is parsed from a
 * comma-separated save line, and rendered as a readable line or as a CSV row whose columns match
 * RecordHeader. The save line uses the compact "yyyyMMddHHmmss" date, while the readable and CSV
 * output use "dd MMM yy HH:mm". The two text forms are therefore not interchangeable.
 */
using ELRITRA;
using System;
using System.Text;


namespace CubeTapeManager3 {
    public class MeasureRecord {

        public const int MaxBatchRecords = 600;
        public const int MaxBarcodes = 3;
        public const int MaxBarcodeLength = 34;
        public const int MaxOperatorIDLength = 31;
        public const int MaxWeightLength = 15;
        
        public UInt16 Number;
        public DateTime TimeStamp;
        public string OperatorID;
        public string[] Barcode;
        public UInt16 Length;
        public UInt16 Width;
        public UInt16 Height;
        public UInt16 Pieces;
        public string Weight;

        public MeasureRecord(string from_save_string) {
            // Expects at least eleven comma-separated parts in a fixed order. Fewer parts throw
            // IndexOutOfRangeException, and a barcode containing a comma shifts every later field.
            string[] parts = from_save_string.Split(',');

            // UInt16.Parse throws on empty or non-numeric text, so numeric fields cannot be blank
            // in the save line. This differs from the CSV output, which blanks zeros.
            Number = UInt16.Parse(parts[0]);
            // A timestamp that does not match the exact pattern is not an error and leaves the
            // default DateTime value instead.
            if (!DateTime.TryParseExact(parts[1], "yyyyMMddHHmmss", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces, out TimeStamp)) {
                TimeStamp = new DateTime();
            }
            OperatorID = parts[2];
            // A fresh array of MaxBarcodes slots keeps the fixed three-barcode layout that
            // ToString and ToCSVString index directly.
            Barcode = new string[MaxBarcodes];
            Barcode[0] = parts[3];
            Barcode[1] = parts[4];
            Barcode[2] = parts[5];
            Length = UInt16.Parse(parts[6]);
            Width = UInt16.Parse(parts[7]);
            Height = UInt16.Parse(parts[8]);
            Pieces = UInt16.Parse(parts[9]);
            Weight = parts[10];
        }

        public override string ToString() {
            StringBuilder s = new StringBuilder();

            s.AppendFormat(Number.ToString("0 "));
            s.AppendFormat("{0} ", TimeStamp.ToString("dd MMM yy HH:mm"));
            s.AppendFormat("OpID[{0}] ", OperatorID);
            s.AppendFormat("BC1[{0}] ", Barcode[0]);
            s.AppendFormat("BC2[{0}] ", Barcode[1]);
            s.AppendFormat("BC3[{0}] ", Barcode[2]);
            s.AppendFormat("{0},{1},{2} ", Length, Width, Height);
            s.AppendFormat("{0},{1} ", Pieces, Weight);
            return s.ToString();
        }

        public string ToCSVString() {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("{0},", Number);
            s.AppendFormat("{0},", TimeStamp.ToString("dd MMM yy HH:mm"));        
            s.AppendFormat("{0},", OperatorID);
            s.AppendFormat("{0},", Barcode[0]);
            s.AppendFormat("{0},", Barcode[1]);
            s.AppendFormat("{0},", Barcode[2]);
            // Zero becomes an empty cell here, but ToString prints it as 0.
            s.AppendFormat("{0},", (Length == 0) ? "" : Length.ToString());
            s.AppendFormat("{0},", (Width == 0) ? "" : Width.ToString());
            s.AppendFormat("{0},", (Height == 0) ? "" : Height.ToString());
            s.AppendFormat("{0},", (Pieces == 0) ? "" : Pieces.ToString());
            s.AppendFormat("{0},", Weight);
            return s.ToString();
        }

        /// <summary>
        /// Column order must match ToCSVString.
        /// </summary>
        public static string RecordHeader() {
            return "Record Number,Date & Time,Operator ID,Barcode1,Barcode2,Barcode3,Length,Width,Height,Quantity,Weight";
        }
    }
}
