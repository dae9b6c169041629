// Stand-in for the CubeTape device's memory, NOT the real firmware: settings 1..37, data formats
// 1..20, the workflow menu and tasks 1..10, batch records 1..599 and the alibi list, kept in memory
// while the program runs. Each request is answered from that memory in the layout the
// CubeTape Manager's decoders read (ControllerMessage.cs, CubeTapeSetting.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CubeTapeDevice
{
    class Device
    {
        const byte Resp = 0x80;                 // first data byte of every reply but the setting ones
        const byte ErrorReadingBatchRec = 0xE1;
        const byte ErrorReadingAlibiRec = 0xE2;
        const byte AlibiSystem = 0xCC, AlibiMeasure = 1;
        const byte IdRtc = 18, IdMeasRecCounter = 12;
        const int RecordBody = 6 + 32 + 3 * 35 + 4 * 2 + 16;   // date, operator, barcodes, L W H P, weight
        const int SysMessageLength = 155;

        readonly Dictionary<byte, byte[]> settings = new Dictionary<byte, byte[]>();
        readonly Dictionary<byte, byte[]> formats = new Dictionary<byte, byte[]>();
        readonly List<KeyValuePair<byte, string>> menu = new List<KeyValuePair<byte, string>>();
        readonly Dictionary<byte, byte[]> tasks = new Dictionary<byte, byte[]>();   // template id, (step, ushort LE)*
        readonly SortedDictionary<ushort, byte[]> batch = new SortedDictionary<ushort, byte[]>();
        readonly List<byte[]> alibi = new List<byte[]>();   // type, then date and payload
        int alibiNext;
        TimeSpan? clockOffset = TimeSpan.Zero;   // device clock = machine clock + offset; null: RTC bytes kept as written

        public Device()
        {
            settings[1] = Text("1.02.07", 8);        // FWVersion
            settings[2] = Text("CT2400012345", 12);  // SerialNum
            settings[3] = Text("CT100", 8);          // ModelNum
            settings[4] = U8(7);                     // UnitOfMeasure "¼ inch"
            settings[5] = U16(0);                    // PalletWidth
            settings[6] = U16(0);                    // PalletLength
            settings[7] = U8(2);                     // TapeZeroOffset
            settings[8] = U8(0);                     // BaseOffset
            settings[9] = U8(220);                   // SensorPWM
            settings[10] = U8(10);                   // InactivityTimeout
            settings[11] = U16(0);                   // MeasureCounter
            settings[12] = U16(0);                   // MeasRecCounter, kept equal to the batch record count
            settings[13] = U8(0);                    // CommTrans "(none)"
            settings[14] = U8(0);                    // BTProfile "(none)"
            settings[15] = U8(0);                    // EnableSounder
            settings[16] = U8(0);                    // MetrologyCertification "(disabled)"
            settings[17] = U16(5000);                // DimWeightFactor
            settings[IdRtc] = new byte[6];           // RTC, served from the clock
            settings[19] = new byte[] { 0x00, 0x1B, 0x35, 0x6E, 0x42, 0x9C };   // BTMACAddress
            settings[20] = U8(0);                    // DefaultApp
            settings[21] = U8(0);                    // Logo "(none)"
            settings[22] = U8(0);                    // HasAnRTC
            settings[23] = U16(0);                   // AlibiOldest
            settings[24] = U16(0);                   // AlibiNewest
            settings[25] = U16(0);                   // CleanedTapeAt
            settings[26] = U16(0);                   // ReplacedTapeAt
            settings[27] = U16(6000);                // CleanTapeEvery
            settings[28] = U16(36000);               // ReplaceTapeEvery
            settings[29] = U16(134);                 // ExportDimWeightFactor
            settings[30] = U8(1);                    // EnableCommsLossWarning
            settings[31] = U8(1);                    // TapeType "Universal BoT Tape"
            settings[32] = U16(50);                  // MinMeasureLength
            settings[33] = U8(0);                    // BlockSmallLength
            settings[34] = U8(5);                    // Language "Greek"
            settings[35] = U8(0);                    // EnableAppend
            settings[36] = U8(0);                    // SealBroken
            settings[37] = U16(0x5A3C);              // ImageChksum

            // Field bytes: Barcode 1, Length 4, Width 5, Height 6, Weight 7, OperatorID 12,
            // RTC_Full 14, {comma} 65, {tab} 66, {cr} 67, {lf} 68.
            formats[1] = new byte[] { 1, 65, 4, 65, 5, 65, 6 };
            formats[2] = new byte[] { 12, 66, 1, 66, 7, 66, 14, 67, 68 };

            // Steps: BarcodeRead 0x01, ScanMeasure 0x03, GetWeight 0x09, RecordComplete 0x0A.
            // 0x8000 | n names data format n; 0xFFFF switches a step off.
            menu.Add(new KeyValuePair<byte, string>(1, "Measure"));
            menu.Add(new KeyValuePair<byte, string>(2, "Ship"));
            tasks[1] = Task(1, 0x01, 1, 0x03, 0xFFFF, 0x0A, 0x8001);
            tasks[2] = Task(4, 0x01, 1, 0x09, 0xFFFF, 0x0A, 0x8002);

            DateTime now = Clock();
            alibi.Add(Concat(new[] { AlibiSystem }, DateBytes(now), Text("Power on / settings changed", SysMessageLength)));
            AddRecord(1, Record(now.AddMinutes(-42), "OP-07", "PKG100231", 120, 80, 60, 1, "2.45 kg"));
            AddRecord(2, Record(now.AddMinutes(-31), "OP-07", "PKG100232", 300, 210, 155, 2, "11.80 kg"));
            AddRecord(3, Record(now.AddMinutes(-12), "OP-11", "PKG100240", 45, 45, 30, 1, "0.90 kg"));
        }

        /// <summary>Answers one request; null means no reply (request type not known).</summary>
        public byte[] Handle(byte type, byte[] d)
        {
            switch (type)
            {
                case 0x02: return ReadSetting(d);
                case 0x03: return WriteSetting(d);
                case 0x04: return ReadDataFormat(d);
                case 0x05: return WriteDataFormat(d);
                case 0x06: return ReadWorkflowTask(d);
                case 0x07: return WriteWorkflowTask(d);
                case 0x09: return WriteWorkflowMenu(d);
                case 0x0A: return ReadMeasRecord(d);
                case 0x0B: batch.Clear(); UpdateRecordCounter(); return new byte[] { Resp, 0x00, 0x00 };
                case 0x0C: return ReadAlibiRecord(d);
                case 0x0D: alibi.Clear(); alibiNext = 0; return new byte[] { Resp, 0x00, 0x00 };
                case 0x0F: return WriteMeasRecord(d);
                default: return null;
            }
        }

        // Setting replies have no resp byte: the decoder reads the length at index 3, the id at 4.
        // The setting decoder has no error layout, so a setting it does not hold gets no reply.
        byte[] ReadSetting(byte[] d)
        {
            byte id = Arg(d, 0);
            byte[] value;
            if (!settings.TryGetValue(id, out value)) return null;
            if (id == IdRtc && clockOffset != null) value = DateBytes(Clock());
            return Concat(new[] { (byte)value.Length, id }, value);
        }

        byte[] WriteSetting(byte[] d)
        {
            byte id = Arg(d, 0);
            byte[] value;
            if (!settings.TryGetValue(id, out value)) return null;
            value = Padded(d, 1, value.Length);
            settings[id] = value;
            if (id == IdRtc)
            {
                DateTime t;
                clockOffset = TryDate(value, 0, out t) ? t - DateTime.Now : (TimeSpan?)null;
            }
            return new byte[] { (byte)value.Length, id };
        }

        byte[] ReadDataFormat(byte[] d)
        {
            byte id = Arg(d, 0);
            byte[] fields;
            if (!formats.TryGetValue(id, out fields)) return new byte[] { Resp, (byte)(id | 0x80), 1 };
            return Concat(new[] { Resp, id }, fields);
        }

        byte[] WriteDataFormat(byte[] d)
        {
            byte id = Arg(d, 0);
            if (id < 1 || id > 20) return new byte[] { Resp, (byte)(id | 0x80), 2 };
            byte[] fields = d.Skip(1).Take(40).TakeWhile(b => b != 0x00).ToArray();
            if (fields.Length == 0) formats.Remove(id);
            else formats[id] = fields;
            return new byte[] { Resp, id, 0x00 };
        }

        byte[] ReadWorkflowTask(byte[] d)
        {
            byte id = Arg(d, 0);
            byte[] task;
            int slot = menu.FindIndex(e => e.Key == id);
            if (slot < 0 || !tasks.TryGetValue(id, out task)) return new byte[] { Resp, (byte)(id | 0x80), 0 };
            return Concat(new[] { Resp, id }, Text(menu[slot].Value, 12), task, new byte[] { 0, 0, 0 });
        }

        // Request: id, 12 reserved bytes, template id, (step, ushort)*, 0, 0x0000.
        byte[] WriteWorkflowTask(byte[] d)
        {
            byte id = Arg(d, 0);
            if (!menu.Any(e => e.Key == id) || d.Length < 14) return new byte[] { Resp, (byte)(id | 0x80), 1 };
            var task = new List<byte> { d[13] };
            for (int i = 14; i + 3 <= d.Length && d[i] != 0; i += 3)
                task.AddRange(d.Skip(i).Take(3));
            tasks[id] = task.ToArray();
            return new byte[] { Resp, id, 0x00 };
        }

        // Request: count (tasks + 1), menu id 0, "Tasks" in 13 bytes, then per task: id, name in 13 bytes.
        // It holds at most 10 tasks.
        byte[] WriteWorkflowMenu(byte[] d)
        {
            int count = Arg(d, 0);
            if (count < 1 || count > 11 || d.Length < 15 + 14 * (count - 1)) return new byte[] { Resp, 0x81, 1 };
            menu.Clear();
            for (int i = 0; i < count - 1; i++)
            {
                int at = 15 + 14 * i;
                menu.Add(new KeyValuePair<byte, string>(d[at], AsciiZ(d, at + 1, 13)));
            }
            foreach (byte id in tasks.Keys.ToList())
                if (!menu.Any(e => e.Key == id)) tasks.Remove(id);
            return new byte[] { Resp, 0x00, 0x00 };
        }

        byte[] ReadMeasRecord(byte[] d)
        {
            ushort number = (ushort)(Arg(d, 0) | Arg(d, 1) << 8);
            byte[] body;
            if (!batch.TryGetValue(number, out body)) return new byte[] { Resp, ErrorReadingBatchRec, 1 };
            return Concat(new byte[] { Resp, 0x00 }, U16(number), body);
        }

        byte[] WriteMeasRecord(byte[] d)
        {
            ushort number = (ushort)(Arg(d, 0) | Arg(d, 1) << 8);
            if (number < 1 || number > 599) return new byte[] { Resp, 0x81, 1 };
            AddRecord(number, Padded(d, 2, RecordBody));
            return new byte[] { Resp, 0x00, 0x00 };
        }

        byte[] ReadAlibiRecord(byte[] d)
        {
            if (Arg(d, 0) == 1) alibiNext = 0;
            if (alibiNext >= alibi.Count) return new byte[] { Resp, ErrorReadingAlibiRec, 0x00 };
            byte[] rec = alibi[alibiNext++];
            return Concat(new[] { Resp, rec[0], (byte)0 }, rec.Skip(1).ToArray());   // fracts 0
        }

        /// <summary>Stores a batch record and logs it in the alibi list, as a measurement does.</summary>
        void AddRecord(ushort number, byte[] body)
        {
            batch[number] = body;
            alibi.Add(Concat(new[] { AlibiMeasure }, body));
            UpdateRecordCounter();
        }

        void UpdateRecordCounter()
        {
            settings[IdMeasRecCounter] = U16(batch.Count);
        }

        static byte[] Record(DateTime t, string op, string barcode, int l, int w, int h, int pieces, string weight)
        {
            return Concat(DateBytes(t), Text(op, 32), Text(barcode, 35), Text("", 35), Text("", 35),
                U16(l), U16(w), U16(h), U16(pieces), Text(weight, 16));
        }

        static byte[] Task(byte template, params int[] stepValuePairs)
        {
            var task = new List<byte> { template };
            for (int i = 0; i < stepValuePairs.Length; i += 2)
                task.AddRange(Concat(new[] { (byte)stepValuePairs[i] }, U16(stepValuePairs[i + 1])));
            return task.ToArray();
        }

        DateTime Clock()
        {
            return DateTime.Now + (clockOffset ?? TimeSpan.Zero);
        }

        static byte[] DateBytes(DateTime t)
        {
            return new[] { (byte)(t.Year - 2000), (byte)t.Month, (byte)t.Day, (byte)t.Hour, (byte)t.Minute, (byte)t.Second };
        }

        static bool TryDate(byte[] b, int at, out DateTime t)
        {
            t = DateTime.MinValue;
            try { t = new DateTime(2000 + b[at], b[at + 1], b[at + 2], b[at + 3], b[at + 4], b[at + 5]); return true; }
            catch (ArgumentOutOfRangeException) { return false; }
        }

        static byte Arg(byte[] d, int i)
        {
            return i < d.Length ? d[i] : (byte)0;
        }

        /// <summary>length bytes of d from start, 0x00-padded when d is shorter.</summary>
        static byte[] Padded(byte[] d, int start, int length)
        {
            var b = new byte[length];
            if (start < d.Length) Array.Copy(d, start, b, 0, Math.Min(length, d.Length - start));
            return b;
        }

        static byte[] Text(string s, int length)
        {
            return Padded(Encoding.ASCII.GetBytes(s), 0, length);
        }

        static string AsciiZ(byte[] d, int start, int length)
        {
            return Encoding.ASCII.GetString(d.Skip(start).Take(length).TakeWhile(b => b != 0).ToArray());
        }

        static byte[] U8(int v) { return new[] { (byte)v }; }

        static byte[] U16(int v) { return new[] { (byte)v, (byte)(v >> 8) }; }

        static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
