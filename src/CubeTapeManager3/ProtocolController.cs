/*
 * Finds a device on a serial port and runs request/reply exchanges with it: settings, data format
 * definitions, workflow tasks and menus, measurement records and alibi records. One shared
 * instance holds the protocol engine and the setting configuration, both taken from static getters
 * when the instance is first built. Exchanges follow one pattern: build the transmit packet, Send
 * it, wait on Receive with a timeout in milliseconds, and decode into the caller's object only if
 * a packet arrived. ConnectToDevice must succeed first, because the exchanges expect the engine to
 * be open on the right port, and each exchange writes its outcome to _responding.
 */
using System;
using System.Collections.Generic;
using System.Management;
using ELRITRA;
using System.IO.Ports;
using System.Diagnostics;
using System.Windows.Forms;
using Convert = ELRITRA.Convert;

namespace CubeTapeManager3
{
    class ProtocolController
    {
        private const int CommandResponseTimeout = 500; 

        /// <summary>
        /// Built on the first call to GetProtocolController; the private constructor forces callers
        /// through that method.
        /// </summary>
        static private ProtocolController _singleton = null;
        /// <summary>
        /// Static and set in the constructor; every exchange method sends and receives through this
        /// one engine, so its open state and port name are shared by all callers.
        /// </summary>
        static private ELRITRA.STXETX_Prot _prot_engine = null;

        /// <summary>
        /// Each exchange overwrites this with the outcome of its receive and decode, so it reflects
        /// only the latest exchange.
        /// </summary>
        private bool _responding;

        /// <summary>
        /// Supplies the CubeTapeSetting objects looked up by key, such as "FWVersion", "SerialNum",
        /// "ModelNum" and "RTC".
        /// </summary>
        static CubeTapeConfiguration _CubeTapeConfiguration;

        private ProtocolController()
        {
            _prot_engine = ELRITRA.STXETX_Prot.GetProt();
            _responding = false;
            _CubeTapeConfiguration = CubeTapeConfiguration.GetCubeTapeConfiguration();
        }

        /// <summary>
        /// The first call builds the instance, which also fetches the engine and configuration;
        /// every later call returns that same instance.
        /// </summary>
        public static ProtocolController GetProtocolController()
        {
            if(_singleton == null)
            {
                _singleton = new ProtocolController();
            }

            return _singleton;
        }

        public STXETX_Prot GetProtocolEngine()
        {
            return _prot_engine;
        }

        /// <summary>
        /// Returns true with fw_ver filled when a device answers a firmware-version read. The port
        /// the engine already holds is tried first, then every candidate serial device; the wait
        /// cursor is restored on both paths.
        /// </summary>
        public bool ConnectToDevice(out string fw_ver)
        {
            Trace.WriteLine(Convert.ToProdName("Attempting to detect a [ProductName] device."));
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            //try the saved port first.
            _prot_engine.Open(false);
            // ReadFirmwareVersion yields "" when the engine is not open, so a failed Open falls
            // through to the scan just as a silent device does.
            fw_ver = ReadFirmwareVersion();
            if (fw_ver != "")
            {
                Cursor.Current = System.Windows.Forms.Cursors.Default;
                return true;
            }

            // Closed before scanning so the scan can change the port name and open again.
            _prot_engine.Close();

            // On success the scan leaves the engine open on the port it found, ready for later
            // exchanges.
            bool res = DetectScanTapeComPort(out fw_ver);
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            
            //Tell the user if the detect failed.
            if (!res)
            {
                string msg = Convert.ToProdName("Could not find any [ProductName] devices.");
                string caption = "Detect Failed";
                
                MessageBox.Show(msg, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                Trace.WriteLine(msg);
            }

            return res;            
        }

        //this function checks all available com ports and returns the one that is a ScanTape device.
        public bool DetectScanTapeComPort(out string fw_ver)
        {
            // The ClassGuid filter limits the query to the device class of the serial ports logged
            // below.
            ManagementObjectSearcher q = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_PnPEntity WHERE ClassGuid=\"{4d36e978-e325-11ce-bfc1-08002be10318}\"");

            Trace.WriteLine(Convert.ToProdName("[ProductName] Device Detection - STARTING"));
            Trace.Indent();

            //print all the serial port devices to the debug window.
            foreach (ManagementObject mo in q.Get())
            {
                // A property with no value comes back null and is taken as "".
                string man = System.Convert.ToString(mo["Manufacturer"]);
                string cap = System.Convert.ToString(mo["Caption"]);

                Trace.WriteLine(string.Format("Found - Type:{0} Device:{1}",man,cap));

                // Only entries whose Manufacturer is exactly "FTDI" and whose Caption contains
                // "(COM" are probed; the rest are only logged.
                if(man == "FTDI" && cap.Contains("(COM"))
                {
                    // Example: Caption "USB Serial Port (COM7)" gives "(COM7)" from the last
                    // "(COM", then "COM7" once the parentheses are removed; LastIndexOf keeps
                    // earlier parentheses in the name out of the result.
                    string com_port = cap.Substring(cap.LastIndexOf("(COM")).Replace("(",string.Empty).Replace(")",string.Empty);
                    _prot_engine.SetCommPortName(com_port);
                    // A port that fails to open, or opens but returns no firmware version, is
                    // closed and the loop moves on to the next device.
                    if (_prot_engine.Open(false))
                    {
                        fw_ver = ReadFirmwareVersion();
                        if(fw_ver!="")
                        {
                            Trace.Unindent();
                            Trace.WriteLine(Convert.ToProdName( string.Format("[ProductName] Device Detected on {0} ver:{1}",com_port,fw_ver)));
                            return true;
                        }
                    }
                    _prot_engine.Close();
                }
            }

            // The out value must be set on every path; "" tells ConnectToDevice that nothing
            // answered.
            fw_ver = "";
            Trace.Unindent();
            Trace.WriteLine(Convert.ToProdName("[ProductName] Device NOT Detected "));
            
            return false;
        }

        /// <summary>
        /// Unlike the scan, this closes the port even after a successful read, so it only tests a
        /// port and never leaves it open.
        /// </summary>
        private bool PortIsScanTape(string portName)
        {
            Trace.WriteLine(Convert.ToProdName(string.Format("Attempting [ProductName] Device Detect on {0}.", portName)));
            _prot_engine.SetCommPortName(portName);
            if (_prot_engine.Open(false))
            {
                string fw_ver = ReadFirmwareVersion();
                _prot_engine.Close();

                if (!string.IsNullOrEmpty(fw_ver))
                {
                    Trace.WriteLine(Convert.ToProdName( string.Format("Found [ProductName] Device on {0}.", portName)));
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends one read request for the setting and waits up to 2000 ms for the reply. The
        /// setting must be marked Readable and the engine must be open, as the asserts require.
        /// </summary>
        public bool ReadSetting(CubeTapeSetting setting)
        {
            bool result = false;
            Trace.Assert((setting.Attrib & CubeTapeSetting.Attribute.Readable) == CubeTapeSetting.Attribute.Readable);
            Trace.Assert(_prot_engine.IsOpen());

            Trace.WriteLine(string.Format("ReadSetting:'{0}'",setting.Key));
            // First of two indents; the comment before the Unindent below explains how they are
            // balanced.
            Trace.Indent();

            //reset the response.
            setting.Response = "";

            //create packets.
            STXETX_TransmitPacket tx_pkt = setting.BuildReadRequest();
            STXETX_ReceivePacket rx_pkt = new STXETX_ReceivePacket();

            //transmit.
            _prot_engine.Send(tx_pkt);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt,2000);

            //Decode
            if (result)
            {
                // A packet that arrives but fails to decode still makes the read fail.
                result = setting.DecodeResponse(rx_pkt);
            }

            _responding = result;
            // Receive undoes the second Indent when a packet arrives; this undoes the first.
            Trace.Unindent();
            
            if(result)
            {
                Trace.WriteLine(string.Format("ReadSetting:'{0}' Value:'{1}' - Success. ",setting.Key,setting.GetStringValue()));             
            }
            else
            {
                // The failure line shows the setting's Error, which tells a timeout apart from a
                // bad reply only as far as DecodeResponse records it.
                Trace.WriteLine(string.Format("ReadSetting:'{0}' Fail. Error: {1}. ",setting.Key,setting.Error));            
            }
            
            return result;            
        }

        /// <summary>
        /// Same send, receive and decode sequence as ReadSetting with a write request, but without
        /// the Readable assert; success also logs the value read back from the setting.
        /// </summary>
        public bool WriteSetting(CubeTapeSetting setting)
        {
            // The initial true is always replaced by the Receive result before it is used.
            bool result = true;
            Trace.Assert(_prot_engine.IsOpen());

            Trace.WriteLine(string.Format("WriteSetting:'{0}' ", setting.Key));
            Trace.Indent();

            //reset the response.
            setting.Response = "";

            //create packets.
            STXETX_TransmitPacket tx_pkt = setting.BuildWriteRequest();
            STXETX_ReceivePacket rx_pkt = new STXETX_ReceivePacket();

            //transmit.
            _prot_engine.Send(tx_pkt);

            Trace.Indent();
            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 2000 );

            //Decode
            if (result)
            {
                result = setting.DecodeResponse(rx_pkt);
            }

            _responding = result;
            Trace.Unindent();

            if (result)
            {
                Trace.WriteLine(string.Format("WriteSetting:'{0}' Value:{1} - Success.", setting.Key, setting.GetStringValue()));
            }
            else
            {
                Trace.WriteLine(string.Format("WriteSetting:'{0}' FAIL. Error:'{1}'", setting.Key, setting.Error));
            }
            
            return result;            
        }

        /// <summary>
        /// Detection probes call this on ports that may not have opened, so the open check returns
        /// "" instead of reaching ReadSetting's open assert.
        /// </summary>
        public string ReadFirmwareVersion()
        {
            //must be open to talk.
            if (!_prot_engine.IsOpen())
            {
                return "";
            }

            CubeTapeSetting setting = _CubeTapeConfiguration.GetSetting("FWVersion");
            if (ReadSetting(setting))
            {
                return setting.GetStringValue();
            }

            return "";
        }

        /// <summary>
        /// Has no open check, so calling it while the engine is closed trips the assert in
        /// ReadSetting.
        /// </summary>
        public string ReadDeviceSerialNumber()
        {
            CubeTapeSetting setting = _CubeTapeConfiguration.GetSetting("SerialNum");
            if (ReadSetting(setting))
            {
                return setting.GetStringValue();
            }

            return "";
        }

        public string ReadDeviceModelNumber()
        {
            CubeTapeSetting setting = _CubeTapeConfiguration.GetSetting("ModelNum");
            if (ReadSetting(setting))
            {
                return setting.GetStringValue();
            }

            return "";
        }

        /// <summary>
        /// Formats the value with GetRTCStringValue rather than GetStringValue; "" means the read
        /// failed.
        /// </summary>
        public string ReadDeviceRTC()
        {
            CubeTapeSetting setting = _CubeTapeConfiguration.GetSetting("RTC");
            if (ReadSetting(setting))
            {
                return setting.GetRTCStringValue();
            }

            return "";
        }

        /// <summary>
        /// ControllerMessage holds both packets; rx_pkt is taken from it and passed by ref to
        /// Receive, and on arrival DecodeResponse fills dfd. The reply wait is 1000 ms.
        /// </summary>
        public bool ReadDataFormatDefinition(ref DataFormatDefinition dfd)
        {
            bool result = false;
            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            //create packets.
            msg.BuildReadDataFormat(dfd.ID);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 1000);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref dfd);
            }

            _responding = result;
            // dfd is logged after decoding, so the trace shows the values the device returned.
            Trace.WriteLine(string.Format("Read Data Format Definition. {0} Status:'{1}'", dfd.ToString(), result ? "Success" : "Fail   "));
            Trace.Unindent();
            
            return result;
        }

        /// <summary>
        /// Sends the whole definition and succeeds only if a reply arrives within 1000 ms and
        /// decodes.
        /// </summary>
        public bool WriteDataFormatDefinition(DataFormatDefinition dfd)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildWriteDataFormat(dfd);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 1000);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref dfd);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Write Data Format Definition. ID:{0} Status:'{1}'", dfd.ID.ToString(), result ? "Success" : "Fail   "));
            Trace.Unindent();
            
            return result;
        }

        /// <summary>
        /// Reads the task whose ID is already in wft and fills it from the reply, waiting up to 700
        /// ms.
        /// </summary>
        public bool ReadWorkflowTask(ref WorkflowTask wft)
        {
            bool result = false;



            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            //create packets.
            msg.BuildReadWorkflowTask(wft.ID);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 700);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref wft);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Read Workflow Task. {0} Status:'{1}'", wft.ToString(), result ? "Success" : "Fail   "));
            Trace.Unindent();

            return result;
        }

        /// <summary>
        /// Sends the whole task; the reply is decoded back into wft through the ref parameter, so
        /// the caller sees what the device returned.
        /// </summary>
        public bool WriteWorkflowTask(ref WorkflowTask wft)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildWriteWorkflowTask(wft);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 700);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref wft);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Write Step Task. ID:{0} Status:'{1}'", wft.ID.ToString(), result ? "Success" : "Fail   "));
            Trace.Unindent();
            return result;
        }

        /// <summary>
        /// Succeeds when a reply arrives within 700 ms and decodes without an error status.
        /// </summary>
        public bool WriteWorkflowMenu(List<WorkflowTask> tasks)
        {
            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildWriteWorkflowMenu(tasks);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            bool result = _prot_engine.Receive(ref rx_pkt,700);

            if(result)
            {
                string menu_str;
                // The decoded text only decides the success flag and is not passed back to the
                // caller.
                result = msg.DecodeResponse(out menu_str);

            }

            _responding = result;

            return result;
        }

        /// <summary>
        /// Asks for the workflow menu and returns only whether a reply arrived within 700 ms and
        /// decoded; the menu text is not passed out.
        /// </summary>
        public bool ReadWorkflowMenu()
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildReadWorkflowMenu();
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            result = _prot_engine.Receive(ref rx_pkt, 700);

            if (result)
            {
                string menu_str;
                result = msg.DecodeResponse(out menu_str);

            }

            _responding = result;

            return result;
        }


        /// <summary>
        /// rec_num selects the record on the device; the reply, received within 700 ms, is decoded
        /// into rec.
        /// </summary>
        public bool ReadMeasureRecord(ushort rec_num, ref MeasureRecord rec)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildReadMeasRecord(rec_num);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 700);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref rec);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Read MeasureRecord {0} Status:'{1}'", rec.Number, result ? "Success" : "Fail   "));
            Trace.Unindent();
            
            return result;
        }

        /// <summary>
        /// Returns the record as a comma-separated line of a batch file. On a receive failure the
        /// out value carries the packet dump prefixed with "RX Failed:" instead.
        /// </summary>
        public bool ReadMeasureRecord(ushort rec_num, out string csv_line)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildReadMeasRecord(rec_num);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 1000);

            //Decode
            if (result)
            {
                // On this path DecodeResponse supplies csv_line; the else branch covers the other
                // path, so the out value is always set.
                result = msg.DecodeResponse(out csv_line);
            }
            else
            {
                csv_line = "RX Failed:" + rx_pkt.ToString();
            }
            

            _responding = result;
            // Logs rec_num because this overload has no record object to read a number from.
            Trace.WriteLine(string.Format("Read MeasureRecord {0} Status:'{1}'", rec_num, result ? "Success" : "Fail   "));
            Trace.Unindent();

            return result;
        }

        /// <summary>
        /// Builds the request from rec by ref, waits up to 1000 ms, and checks only that the reply
        /// decodes; its text is discarded.
        /// </summary>
        public bool WriteMeasureRecord(ref MeasureRecord rec)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildWriteMeasRecord(ref rec);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 1000);

            //Decode
            if (result)
            {
                string response;
                result = msg.DecodeResponse(out response);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Write MeasureRecord {0} Status:'{1}'", rec.Number, result ? "Success" : "Fail   "));
            Trace.Unindent();
            
            return result;
        }

        /// <summary>
        /// Sends the clear-batch-memory command and waits up to 5000 ms, the longest wait in this
        /// class.
        /// </summary>
        public bool MeasureRecord_ClearAll()
        {
            bool result = false;
            // Starting at "" gives the trace line below a value to print when Receive fails and
            // DecodeResponse is never called.
            string response = "";

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildClearBatchMemory();
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 5000);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(out response);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Clear Batch Memory Status:'{0}' resp:{1}", result ? "Success" : "Fail   ", response));
            Trace.Unindent();
            
            return result;            
        }

        /// <summary>
        /// Reads the next alibi record into rec, waiting up to 700 ms; the trace shows rec.Number
        /// after decoding.
        /// </summary>
        public bool ReadAlibiRecord(bool first,ref AlibiRecord rec)
        {
            bool result = false;

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            //if we are reading the first record then 
            //set the current number to 0.
            if (first)
            {
                // Passing first=true resets the static counter shared by all AlibiRecord reads
                // before the request is built; later calls with first=false continue from there.
                AlibiRecord.CurrentRecNum = 0;
            }

            msg.BuildReadAlibiRecord(first);
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 700);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(ref rec);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Read AlibiRecord {0} Status:'{1}'", rec.Number, result ? "Success" : "Fail   "));
            Trace.Unindent();
            
            return result;
        }

        /// <summary>
        /// Sends the clear-alibi-memory command and waits up to 2000 ms; the response text is
        /// logged as well as the status.
        /// </summary>
        public bool AlibiRecord_ClearAll()
        {
            bool result = false;
            string response = "";

            ControllerMessage msg = new ControllerMessage();
            STXETX_ReceivePacket rx_pkt = msg.ReceivePacket;

            msg.BuildClearAlibiMemory();
            _prot_engine.Send(msg.TransmitPacket);

            Trace.Indent();

            //Receive
            result = _prot_engine.Receive(ref rx_pkt, 2000);

            //Decode
            if (result)
            {
                result = msg.DecodeResponse(out response);
            }

            _responding = result;
            Trace.WriteLine(string.Format("Clear Alibi Memory Status:'{0}' resp:{1}", result ? "Success" : "Fail   ",response));
            Trace.Unindent();

            return result;
        }
    }
}
