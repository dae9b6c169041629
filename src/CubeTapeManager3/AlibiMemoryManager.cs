/*
 * Moves a device's alibi and batch memory between the device and files on disk through one cached
 * instance, with each public entry point wrapping a confirmation dialog or a file dialog around
 * calls to the protocol controller. A read starts by making sure the link is up: an empty firmware
 * version reply closes the port so a fresh ConnectToDevice is attempted. It then builds a default
 * file name from the serial number, asks for a path through GetFileName and streams records to the
 * file. The batch write runs the other way, clearing device memory, writing each file line,
 * reading it back to compare, and finally storing the last record number as the MeasRecCounter
 * setting.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using ELRITRA;

namespace CubeTapeManager3 {
    class AlibiMemoryManager {
        //-----------------------------------------------------------------------
        private ProtocolController _prot_controller;
        /// <summary>
        /// Engine taken from the controller in the constructor; its Close and IsOpen decide whether
        /// a reconnect is needed before each transfer.
        /// </summary>
        private STXETX_Prot _prot_engine;
        //-----------------------------------------------------------------------
        private static AlibiMemoryManager _singleton;
        //-----------------------------------------------------------------------
        private AlibiMemoryManager() {
            _prot_controller = ProtocolController.GetProtocolController();
            _prot_engine = _prot_controller.GetProtocolEngine();
        }
        //-----------------------------------------------------------------------
        public static AlibiMemoryManager GetAlibiMemoryManager() {
            // The first call builds the instance, and later calls return that same object, so the
            // controller and engine are fetched once.
            if(_singleton == null) { _singleton = new AlibiMemoryManager(); }
            return _singleton;
        }
        //-----------------------------------------------------------------------
        public void ReadAlibiMemory() {
            string fw_ver;
            string fname;
            string serno;
            Trace.WriteLine(ELRITRA.Convert.ToProdName("Reading ALIBI MEMORY from [ProductName] device."));
            Cursor.Current = Cursors.WaitCursor;
            //Port open?
            if(_prot_controller.ReadFirmwareVersion() == "") { _prot_engine.Close(); }
            if(!_prot_engine.IsOpen()) {
                // If the connection cannot be made, the method returns without a dialog or file.
                if(!_prot_controller.ConnectToDevice(out fw_ver)) { return; }
            }
            serno = _prot_controller.ReadDeviceSerialNumber();
            // The default name joins the serial number and an eight-digit date, as in "<serno> -
            // Alibi-yyyyMMdd.dat".
            fname = string.Format("{0} - Alibi-{1}.dat", serno, DateTime.Now.ToString("yyyyMMdd"));
            if(GetFileName(ref fname)) {
                SaveAlibiMemoryToFile(fname);
            }
        }
        //-----------------------------------------------------------------------
        private bool GetFileName(ref string fname, bool save = true) {
            FileDialog fd;
            if(save) {
                fd = new SaveFileDialog();
                fd.Title = "Enter Filename to which Data will be Saved.";
                ((SaveFileDialog)fd).OverwritePrompt = true;
            } else {
                fd = new OpenFileDialog();
                fd.Title = "Select File to Open.";
            }

            fd.Filter = "CSV Files(*.csv)|*.csv|Alibi Files(*.dat)|*.dat|All files (*.*)|*.*";
            fd.DefaultExt = ".csv";
            // Filter index 1 preselects the CSV filter even when the suggested name ends in .dat.
            fd.FilterIndex = 1;
            fd.CheckPathExists = true;
            fd.FileName = fname;

            if(fd.ShowDialog() == DialogResult.OK) {
                fname = fd.FileName;
                return true;
            }
            return false;
        }
        //-----------------------------------------------------------------------
        private void SaveAlibiMemoryToFile(string fname) {
            Cursor.Current = Cursors.WaitCursor;
            AlibiRecord ar;
            bool valid;
            // The first ReadAlibiRecord call is made with start=true and every later one with
            // false, which lets the controller tell a new pass from a continuation.
            bool start = true;
            Trace.WriteLine(string.Format("Writing ALIBI MEMORY to :{0}.", fname));

            ProgressStatus.ProgressShow("Read Alibi Memory.", "Connecting...", 10, true);
            //Reading files from device memory.
            using(StreamWriter s = new StreamWriter(fname)) {
                // The header row goes out before any record, so even a device with no records
                // yields a file with one line.
                s.WriteLine(AlibiRecord.RecordHeader());
                do {
                    ar = new AlibiRecord();
                    valid = _prot_controller.ReadAlibiRecord(start, ref ar);
                    // The first unsuccessful read ends the loop, and that record is not written;
                    // the while condition is never what stops it.
                    if(!valid) break;
                    ProgressStatus.ProgressUpdate(ar.Number, "", string.Format("Reading {0}", ar.Number));
                    start = false;
                    s.WriteLine(ar.ToCSVString());
                } while(valid);
            }
            ProgressStatus.ProgressClose();
            Cursor.Current = Cursors.Default;
        }
        //-----------------------------------------------------------------------
        public bool ClearAlibiMemory(string msg) {
            // Stays false when the user answers No, so the result is false both for a refusal and
            // for a failed clear.
            bool ok = false;
            // The caller's text comes first and the question is appended on a new line; ToProdName
            // then handles the [ProductName] token.
            msg += "\nDo you want to Clear the [ProductName] Alibi Memory?";
            msg = ELRITRA.Convert.ToProdName(msg);
            string cap = "Clear Alibi Memory";
            if(MessageBox.Show(msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ok = _prot_controller.AlibiRecord_ClearAll();
            }
            return ok;
        }
        //-----------------------------------------------------------------------
        public bool ClearBatchMemory(string msg) {
            bool ok = false;
            msg += "\nDo you want to Clear the [ProductName] Batch Memory?";
            msg = ELRITRA.Convert.ToProdName(msg);
            string cap = "Clear Batch Memory";
            if(MessageBox.Show(msg, cap, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
                ok = _prot_controller.MeasureRecord_ClearAll();
            }
            return ok;
        }
        //-----------------------------------------------------------------------
        public void ReadBatchMemory(bool read_all) {
            string fw_ver;
            string fname;
            string serno;
            Trace.WriteLine(ELRITRA.Convert.ToProdName("Reading BATCH MEMORY from [ProductName] device."));
            Cursor.Current = Cursors.WaitCursor;
            //Port open?
            if(_prot_controller.ReadFirmwareVersion() == "") { _prot_engine.Close(); }
            if(!_prot_engine.IsOpen()) {
                if(!_prot_controller.ConnectToDevice(out fw_ver)) { return; }
            }
            serno = _prot_controller.ReadDeviceSerialNumber();
            // Unlike the alibi name, this one carries hour and minute ("yyyyMMdd.HHmm") and a .csv
            // extension.
            fname = string.Format("{0} - Batch-{1}.csv", serno, DateTime.Now.ToString("yyyyMMdd.HHmm"));
            if(GetFileName(ref fname)) {
                SaveBatchMemoryToFile(fname, read_all);
            }
        }
        //-----------------------------------------------------------------------
        private void SaveBatchMemoryToFile(string fname, bool read_all) {
            Cursor.Current = Cursors.WaitCursor;
            Trace.WriteLine(string.Format("Writing Watch MEMORY to :{0}.", fname));

            ProgressStatus.ProgressShow("Read Batch Memory.", "Connecting...", 10, true);
            ushort recs;
            //Reading files from device memory.
            using(StreamWriter s = new StreamWriter(fname)) {
                // Record numbers are 1-based and run up to MeasureRecord.MaxBatchRecords.
                for(recs = 1; recs <= MeasureRecord.MaxBatchRecords; ++recs) {
                    string csv;
                    // Without read_all the first failed read stops the dump. With read_all a
                    // failed read does not stop it, and whatever csv came back is still written,
                    // so every slot up to the maximum is visited.
                    if(!_prot_controller.ReadMeasureRecord(recs, out csv) && !read_all) {
                        break;
                    }
                    ProgressStatus.ProgressUpdate(recs, "", string.Format("Reading {0}", recs));
                    s.WriteLine(csv);
                }
            }
            ProgressStatus.ProgressClose();
            Cursor.Current = Cursors.Default;

            // recs-1 is the number of loop passes: stopping at record 8 reports 7, and a full pass
            // reports MaxBatchRecords.
            MessageBox.Show(ELRITRA.Convert.ToProdName(string.Format("Batch Memory Read Complete.\r\n{0} records Read from the [ProductName].", (recs - 1))),
                "Read Batch Memory", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        //-----------------------------------------------------------------------
        public void WriteBatchMemory() {
            string fw_ver, fname;
            Trace.WriteLine(ELRITRA.Convert.ToProdName("Writing BATCH MEMORY to [ProductName] device."));
            Cursor.Current = Cursors.WaitCursor;
            //Port open?
            if(_prot_controller.ReadFirmwareVersion() == "") { _prot_engine.Close(); }
            if(!_prot_engine.IsOpen()) {
                if(!_prot_controller.ConnectToDevice(out fw_ver)) { return; }
            }
            fname = "";
            // An empty starting name leaves the open dialog without a suggested file.
            if(GetFileName(ref fname, false)) {
                WriteBatchMemoryToDevice(fname);
            }
        }
        //-----------------------------------------------------------------------
        private void WriteBatchMemoryToDevice(string fname) {
            ushort recs = 0;
            ushort mismatches = 0;
            bool failed = false;
            Cursor.Current = Cursors.WaitCursor;
            Trace.WriteLine(string.Format("Writing Batch MEMORY from {0} to device.", fname));
            using(StreamReader s = new StreamReader(fname)) {
                // The device batch memory is wiped only once the file is open. If a write fails
                // part way, the device is left holding only the records written so far.
                _prot_controller.MeasureRecord_ClearAll();
                ProgressStatus.ProgressShow("Writing Batch Memory.", "Connecting...", 10, true);
                while(!s.EndOfStream) {
                    string csv = s.ReadLine().Trim();
                    // Lines shorter than 10 characters, blank lines included, are skipped without
                    // being parsed.
                    if(csv.Length < 10) { continue; }
                    MeasureRecord mr = new MeasureRecord(csv);
                    if(mr.Number == 0) { continue; }//The first line contains labels.
                    // recs takes the record number written in the file, not a running count, so
                    // later messages and the counter reflect the last number seen.
                    recs = mr.Number;
                    ProgressStatus.ProgressUpdate(recs, "", string.Format("Writing {0} ({1})", recs, mismatches));
                    if(!_prot_controller.WriteMeasureRecord(ref mr)) {
                        failed = true;
                        break;
                    }
                    string reccsv;
                    //This is very time consuming process. But want to make sure the data is gooing to be correct.
                    if(!_prot_controller.ReadMeasureRecord(recs, out reccsv)) {
                        failed = true;
                        break;
                    }
                    // Comparison is exact and case-sensitive against the trimmed file line. A
                    // difference is only logged and counted; it does not stop the write.
                    if(!string.Equals(reccsv, csv)) {
                        Trace.WriteLine(string.Format("WriteMeasureRecord: {0} write/read mismatch", recs));
                        Trace.Indent();
                        Trace.WriteLine("Write:" + csv);
                        Trace.WriteLine("Read :" + reccsv);
                        Trace.Unindent();
                        mismatches += 1;
                    }
                }
            }
            ProgressStatus.ProgressClose();
            Cursor.Current = Cursors.Default;
            if(failed) {
                // A failed write or read-back stops the loop; the counter is left as it is.
                MessageBox.Show(ELRITRA.Convert.ToProdName(string.Format("Batch Memory Write to the [ProductName] Failed.\r\nWriting stopped at record {0}.", recs)),
                    "Write Batch Memory Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here skips the settings update, so MeasRecCounter is only written
                // after the whole file went through.
                return;
            }

            //Update settings with latest record counter.
            CubeTapeSetting setting = CubeTapeConfiguration.GetCubeTapeConfiguration().GetSetting("MeasRecCounter");
            // An empty file leaves recs at 0.
            setting.SetValue((int)recs);
            // With a file of a header and records 1 to 25, recs is 25, so the counter is set to 25
            // and the dialog reports 25 records.
            _prot_controller.WriteSetting(setting);

            Trace.WriteLine(string.Format("WriteMeasureRecord: {0} write/read mismatch", recs));
            Trace.WriteLine(string.Format("Writing Batch Memory Complete: {0} records, {1} mismatches(s).", recs, mismatches));
            // The count shown is the last record number from the file, which matches the number of
            // records only when the file numbers them from 1 without gaps.
            MessageBox.Show(ELRITRA.Convert.ToProdName(string.Format("Batch Memory Write Complete.\r\n{0} records Written to the [ProductName].",recs)),
                "Write Batch Memory", MessageBoxButtons.OK, MessageBoxIcon.Information);

        }//WriteBatchMemoryToDevice
    }//AlibiMemoryManager
}
