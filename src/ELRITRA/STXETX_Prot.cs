/*
 * Owns one serial port, shared through a lazily created single instance, and exchanges STX/ETX
 * framed packets over it. The port is configured from saved application settings when the instance
 * is built, and it can later be reconfigured, renamed and saved back; Open, Close and the setters
 * all act on that one static port. Send writes a built packet after clearing unread input, and
 * Receive polls the port byte by byte, feeding a STXETX_ReceivePacket state machine until it holds
 * a valid packet or time runs out.
 */
using System;
using System.IO.Ports;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using CubeTapeManager3;
using CubeTapeManager3.Properties;

namespace ELRITRA
{
    public class STXETX_Prot
    {
        /// <summary>
        /// Static, so every caller shares the same port and settings; GetProt builds the instance
        /// only while _prot is null, and nothing here clears it.
        /// </summary>
        private static SerialPort _comm_port;
        private static STXETX_Prot _prot;

        private STXETX_Prot()
        {
            _comm_port = new SerialPort();
            InitialiseCommPortSettings();
        }

        public static STXETX_Prot GetProt()
        {
            if (_prot == null) _prot = new STXETX_Prot();
            return _prot;
        }

        #region public functions for UI

        public bool IsOpen()
        {
            return _comm_port.IsOpen;
        }

        /// <summary>
        /// The result is the port's real open state rather than a flag, so false covers a failed
        /// open whether or not the message box was shown; exceptions from opening are caught here.
        /// </summary>
        public bool Open(bool displayMessageBox = true)
        {
            Trace.Assert(_comm_port != null);
            try
            {
                // close port at first if it is already open, as there are many things that are actually opening the
                // port unnecessarily. will change later
                if (_comm_port.IsOpen) _comm_port.Close();

                Trace.WriteLine(string.Format("Protocol.Open:{0}", GetCommPortSettings(false)));
                if (_comm_port.IsOpen)
                {
                    Trace.Assert(!_comm_port.IsOpen);
                }
                _comm_port.Open();
            }
            catch (Exception e)
            {
                if (displayMessageBox)
                {
                    string error_string = string.Format(
                        "Could Not Open {0} \n{1}\nPlease Check Comm Settings.", 
                        GetCommPortSettings(false), e.Message
                        );
                    Trace.WriteLine(error_string);
                    MessageBox.Show(error_string, "Link Fail Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning
                       );
                }
            }
            return _comm_port.IsOpen;
        }

        public void Close()
        {
            try
            {
                Trace.WriteLine(string.Format("Protocol.Close:{0}",GetCommPortSettings(false)));
                if (_comm_port.IsOpen) _comm_port.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine(string.Format("Could Not Close {0} \n{1}\nShould not happen.", 
                    GetCommPortSettings(false), e.Message
                ));
            }
        }

        private void InitialiseCommPortSettings()
        {
            var comms_settings = CubeTapeManager3.Properties.Settings.Default;

            Trace.Assert(_comm_port != null);

            Trace.WriteLine("ConfigureCommPort");
            // get the stop and parity settings etc
            var comm_parity = (Parity)Enum.Parse(typeof(Parity), comms_settings.Parity);
            // StopBits is saved as an integer, so its text is parsed back as the numeric enum
            // value, e.g. 1 gives StopBits.One; Enum.Parse throws if a saved value matches no
            // member.
            var comm_stop_bits = (StopBits)Enum.Parse(typeof(StopBits), comms_settings.StopBits.ToString());

            _comm_port.PortName = comms_settings.CommPort; // note last saved or default
            _comm_port.BaudRate = comms_settings.BaudRate;
            _comm_port.Parity = comm_parity;
            _comm_port.DataBits = comms_settings.DataBits;
            _comm_port.StopBits = comm_stop_bits;

            _comm_port.WriteBufferSize = 2048;
            _comm_port.ReadBufferSize =  10240;
        }
       
        public bool ConfigureCommPort()
        {
            Close();
            // The static port is passed by reference, so Configure may change or replace the
            // object every later call uses; it is reopened afterwards, with the message box shown
            // on failure.
            ConfigureCommsSettings.Configure(ref _comm_port);
            return Open();
        }

        public void SetCommPortName(string portName)
        {
            // SerialPort refuses a new PortName while open, so the port is closed first and left
            // closed; callers must call Open again.
            Close();
            _comm_port.PortName = portName;
        }

        public string GetCommPortName()
        {
            return _comm_port.PortName;
        }

        /// <summary>
        /// Builds a summary such as COM3:9600,8,None,1(Open); stop bits appear as the enum's
        /// integer, so OnePointFive shows as 3.
        /// </summary>
        public string GetCommPortSettings(bool show_open = false)
        {
            var sSettings = _comm_port.PortName + ":"
                            + _comm_port.BaudRate + ","
                            + _comm_port.DataBits + ","
                            + Enum.GetName(typeof(Parity), _comm_port.Parity) + ","
                            + (int)_comm_port.StopBits;

            if (show_open)
            {
                if(_comm_port.IsOpen)
                {
                    sSettings += "(Open)";
                }
                else
                {
                    sSettings += "(Closed)";
                }
            }
            return sSettings;
        }

        public void SaveCommPortSettings()
        {
            var comms_settings = Settings.Default;
            comms_settings.CommPort = _comm_port.PortName;
            comms_settings.BaudRate = _comm_port.BaudRate;
            // Parity is stored by name and StopBits as an integer, the same forms
            // InitialiseCommPortSettings parses back on the next start.
            comms_settings.Parity = _comm_port.Parity.ToString();
            comms_settings.DataBits = _comm_port.DataBits;
            comms_settings.StopBits = (int)_comm_port.StopBits;
            comms_settings.Save();
        }

        
        private void AddPacketHandlers()
        {
            Trace.WriteLine("Install Rx Data Packet Handler");
            _comm_port.ErrorReceived += new SerialErrorReceivedEventHandler(comm_event_error_received);
        }
        private void RemovePacketHanders()
        {
            _comm_port.ErrorReceived -= comm_event_error_received;
        }

        /// <summary>
        /// SerialPort raises this on its own event thread; the error is only traced and no packet
        /// state is changed.
        /// </summary>
        private void comm_event_error_received(object sender, SerialErrorReceivedEventArgs e){
            Trace.WriteLine("Rx Data Err:{0} ", e.EventType.ToString());
        }
        #endregion

        /// <summary>
        /// Reveices a packet from the destination. 
        /// The packet is the deserialized from the bytestream into your packet object.
        /// The method will timeout and return false if the packet wasn't received within the timeout period (timeout).
        /// </summary>
        /// <param name="rx_pkt">Packet received</param>
        /// <param name="timeout">The amount of time to wait before timing out</param>
        /// <returns>True if the packet was received, false otherwise.</returns>
        public bool Receive(ref STXETX_ReceivePacket rx_pkt, int timeout)
        {
            // Resetting first puts the state machine in WaitSOP, so bytes before the next STX are
            // dropped and no earlier partial frame carries over.
            rx_pkt.Init();

            Stopwatch sw = Stopwatch.StartNew();
            // Polls without sleeping until the timeout plus a fixed 250 ms margin has passed; e.g.
            // a timeout of 1000 keeps reading for up to 1250 ms.
            while (sw.ElapsedMilliseconds < timeout + 250)
            {
                if (_comm_port.BytesToRead > 0)
                {
                    byte rx_chr = (byte)_comm_port.ReadByte();
                    rx_pkt.Receive(rx_chr);
                    // Stopping here leaves the trailing ETX unread in the port; the next Send
                    // discards it with any other stale input.
                    if (rx_pkt.ReceiveState == STXETX_ReceivePacket.ReceivePacketState.GotValidPacket)
                    {
                        // don't wait for the ETX - we know we have a valid packet from above:
                        sw.Stop();
                        Trace.Unindent();
                        Trace.WriteLine(string.Format("Recv Packet:{0} {1}msec", rx_pkt.ToString(), sw.ElapsedMilliseconds));
                        break;//donr with the loop now on exit
                    }
                    else if (rx_pkt.ReceiveState > STXETX_ReceivePacket.ReceivePacketState.GotValidPacket)
                    {
                        Trace.WriteLine(string.Format("Receive Packet Error: {0}", rx_pkt.ReceiveState));
                        rx_pkt.Init();
                    }
                }
            }
            // Any state below GotValidPacket, including WaitSOP after an error reset, is reported
            // as TimeoutError, so the caller sees one failure kind for every unfinished frame.
            if (rx_pkt.ReceiveState < STXETX_ReceivePacket.ReceivePacketState.GotValidPacket)
            {
                rx_pkt.ReceiveState = STXETX_ReceivePacket.ReceivePacketState.TimeoutError;
                Trace.WriteLine(string.Format("Receive Packet (Timeout:{0}mSec Elapsed:{1}mSec)",timeout,sw.ElapsedMilliseconds));
            }
            return (rx_pkt.ReceiveState == STXETX_ReceivePacket.ReceivePacketState.GotValidPacket);
               
        }

        public void Send(STXETX_Packet pkt) {
            // Drops unread input first so a reply read after this send cannot be mixed with bytes
            // left from earlier traffic.
            _comm_port.DiscardInBuffer();
            _comm_port.Write(pkt.ToBytes(), 0, pkt.Length);
            Trace.WriteLine(string.Format("Send Packet:{0}", pkt.ToString()));
        }
        
        /// <summary>
        /// Frames msg as STX, length, message, CRC high, CRC low, ETX and writes it straight to the
        /// given port; the CRC covers the length byte and the message.
        /// </summary>
        public static void Send(SerialPort comm_port, byte[] msg, int length)
        {
            // The CRC slots start as 0xff placeholders and are overwritten below; header and
            // trailer share this array, written as bytes 0-1 and then 2-4.
            var sop = new byte[] { 0x02, 0,0xff,0xff,0x03};
            var crc = new CRC_16();
            crc.Update((byte)(length));
            crc.Update(msg);
            // Length is cast to a byte, so only values up to 255 fit; e.g. 3 data bytes give the
            // frame 02 03 d0 d1 d2 hi lo 03.
            sop[1] = (byte)(length);
            sop[2] = crc.high_byte;
            sop[3] = crc.low_byte;
            Trace.Assert(comm_port.IsOpen);
            comm_port.Write(sop, 0, 2);
            comm_port.Write(msg, 0, length);
            comm_port.Write(sop, 2, 3);
        }
    }
}
