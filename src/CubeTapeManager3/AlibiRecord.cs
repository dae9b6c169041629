/*
 * Holds one audit-log entry and renders it either as a readable line or as a CSV row whose columns
 * follow RecordHeader. Both renderings branch on RecordType. A System record carries only its log
 * message, while any other type carries the operator, three barcodes and the dimensions. In the
 * CSV form, System rows get a leading "#", and zero dimensions or piece counts become empty cells.
 */
using ELRITRA;
using System;
using System.Text;

namespace CubeTapeManager3 {
    public class AlibiRecord {

        public const int MaxBarcodes = 3;
        public const int MaxBarcodeLength = 34;
        public const int MaxOperatorIDLength = 31;
        public const int MaxWeightLength = 15;
        public const int MaxSystemLogMsgLength = 155;

        /// <summary>
        /// Static, so one value is shared by every instance rather than kept per record.
        /// </summary>
        public static int CurrentRecNum;

        public WorkflowTemplate.TemplateID RecordType;
        public UInt16 Number;
        public DateTime TimeStamp;
        public string OperatorID;
        public string[] Barcode;
        public UInt16 Length;
        public UInt16 Width;
        public UInt16 Height;
        public UInt16 Pieces;
        public string Weight;
        public string SysLogMsg;
       
        public AlibiRecord() {
        }   

        public AlibiRecord(ELRITRA.STXETX_ReceivePacket rx_pkt, bool first = false) {            
        }

        public override string ToString() {
            StringBuilder s = new StringBuilder();

            s.AppendFormat("{0} ", TimeStamp.ToString("yyyy-MM-dd HH:mm"));
            // The "0 " custom format gives the number followed by a space, e.g. 42 becomes "42 ".
            // That text is then used as the format string itself, which works because digits and
            // spaces contain no braces.
            s.AppendFormat(Number.ToString("0 "));
            s.AppendFormat("{0}\t", RecordType.ToString());

            if (RecordType == WorkflowTemplate.TemplateID.System) {
                s.AppendFormat("SysLog[{0}]", SysLogMsg);
            } else {
                s.AppendFormat("OpID[{0}] ", OperatorID);
                // Indexes 0 to 2 are read directly, so Barcode must be non-null and hold at least
                // MaxBarcodes entries before this is called.
                s.AppendFormat("BC1[{0}] ", Barcode[0]);
                s.AppendFormat("BC2[{0}] ", Barcode[1]);
                s.AppendFormat("BC3[{0}] ", Barcode[2]);
                s.AppendFormat("{0},{1},{2} ", Length, Width, Height);
            }
            return s.ToString();
        }

        public string ToCSVString() {
            StringBuilder s = new StringBuilder();
            s.AppendFormat("{0},", Number);
            s.AppendFormat("{0},", TimeStamp.ToString("yyyy-MM-dd HH:mm"));        
            s.AppendFormat("{0},", RecordType.ToString());

            if (RecordType == WorkflowTemplate.TemplateID.System) {
                s.AppendFormat("{0},", SysLogMsg);
                // The insert at position 0 happens after the row is built, so
                // "7,<time>,System,msg," becomes "#7,<time>,System,msg,".
                s.Insert(0, "#");
            } else {
                s.AppendFormat("{0},", OperatorID);
                s.AppendFormat("{0},", Barcode[0]);
                s.AppendFormat("{0},", Barcode[1]);
                s.AppendFormat("{0},", Barcode[2]);
                // A zero is written as an empty cell, so Length 0 gives ",," while 250 gives
                // "250,".
                s.AppendFormat("{0},", (Length == 0) ? "" : Length.ToString());
                s.AppendFormat("{0},", (Width == 0) ? "" : Width.ToString());
                s.AppendFormat("{0},", (Height == 0) ? "" : Height.ToString());
                s.AppendFormat("{0},", (Pieces == 0) ? "" : Pieces.ToString());
                s.AppendFormat("{0},", Weight);
            }
            return s.ToString();
        }

        public static string RecordHeader() {
            // Names twelve columns matching the non-System row. Every value in ToCSVString ends
            // with a comma, so each row also ends with one.
            return "Record Number,Date & Time,Record Type,Operator ID,Barcode1,Barcode2,Barcode3,Length,Width,Height,Quantity,Weight";
        }
    }
}
