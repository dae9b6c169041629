/*
 * Rebuilds one STX/ETX frame from a serial byte stream, one byte at a time, and then reads typed
 * fields out of it. Receive steps a state machine through start byte, length, message and CRC,
 * storing each byte in a 255-byte buffer and feeding all but the STX into a running CRC; reaching
 * GotValidPacket records the frame length. The Get methods use the same index as a read cursor, so
 * each read continues where the last one stopped unless an explicit offset is given.
 */
using System;
using System.Diagnostics;
using System.Text;

namespace ELRITRA
{
    public class STXETX_ReceivePacket:STXETX_Packet
    {
        // use the Init fn to reset the Receive Packet to empty.
        public enum ReceivePacketState
        {
            /// <summary>
            /// Order matters: callers compare states with &lt; and &gt;, treating everything below
            /// GotValidPacket as still in progress and everything from Error (0x64) up as failed.
            /// </summary>
            None=0,
            WaitSOP=1,
            WaitMessageLen,
            WaitMessageData,
            WaitCRC,
            GotValidPacket,
            // state names for error handling
            Error=0x64,
            CRCError,
            TimeoutError,
         }
        private ReceivePacketState _pkt_state;
        private byte _bytes_expected;
        
        public STXETX_ReceivePacket()
        {
            _pkt_buff = new byte[255];
            _pkt_crc = new CRC_16();
            Init();  // initialise the packet.
        }
        public void Init(){
            Trace.Assert(_pkt_buff!= null);
            Trace.Assert( _pkt_buff.Length==255);
            ReceiveState= ReceivePacketState.WaitSOP;
            _pkt_idx = 0;
            _pkt_crc.Init();
        }

        public ReceivePacketState ReceiveState
        {
            get { return _pkt_state; }
            set { _pkt_state = value; }
        }
        public ReceivePacketState Receive(byte data){
            switch (_pkt_state) {
                
                case ReceivePacketState.WaitSOP:
                    if(data != 0x02){
                        return _pkt_state;
                    }
                    // Init clears the index and CRC before the STX is stored at index 0, so a new
                    // STX always starts a fresh frame.
                    Init();
                    _pkt_buff[_pkt_idx++]= data;
                    _pkt_state=ReceivePacketState.WaitMessageLen;
                    break;
                    
                case ReceivePacketState.WaitMessageLen:
                    _pkt_buff[_pkt_idx++]= data;
                    _pkt_crc.Update(data);
                    _bytes_expected=data;
                    _pkt_state=ReceivePacketState.WaitMessageData;
                    break;

                    case ReceivePacketState.WaitMessageData:
                    _pkt_buff[_pkt_idx++]= data;
                    _pkt_crc.Update(data);
                    // The test uses the count before it is decremented, so L+1 bytes are taken in
                    // this state: the L message bytes and then the CRC high byte. E.g. for length
                    // 1: the type byte (count 1 becomes 0), then CRC high (0 matches, state
                    // WaitCRC), leaving only the CRC low byte for WaitCRC.
                    if(_bytes_expected--==0){
                        _pkt_state=ReceivePacketState.WaitCRC;
                    }
                    break;

                    case ReceivePacketState.WaitCRC:
                    _pkt_buff[_pkt_idx++]= data;
                    _pkt_crc.Update(data);
                    // By now the CRC has run over the length, the message and both received CRC
                    // bytes, and a correct frame brings it to zero; _pkt_length then counts STX
                    // through CRC low, 5 for length 1.
                    if(_pkt_crc.CalculatedCRC == 0)
                    {
                        _pkt_length=_pkt_idx;
                        _pkt_state=ReceivePacketState.GotValidPacket;
                    }
                    else{
                        // A bad CRC ends the frame in CRCError, so the damaged frame is not used.
                        _pkt_state=ReceivePacketState.CRCError;
                        Trace.WriteLine(String.Format("Pkt Rx() CRC Error:\tCRC:{0:x} Should be 0000",_pkt_crc.CalculatedCRC));
                    }
                    break;

                // The packet stays valid until Init is called; the ETX and any later bytes are
                // only logged.
                case ReceivePacketState.GotValidPacket:
                    if(data==0x03){
                        Trace.WriteLine("ReceivePacketState.GOT_VALID_PKT: got ETX");
                    }else{
                        Trace.WriteLine(
                            string.Format("Unexpected byte:{0} in state:{1} - ignoring",data,"ReceivePacketState.GOT_VALID_PKT")
                        );
                    }
                    break;

                case ReceivePacketState.Error:
                case ReceivePacketState.CRCError:
                case ReceivePacketState.TimeoutError:
                    Trace.WriteLine(
                        string.Format("Got byte:{0} in state:{1} - ignoring",data,_pkt_state.ToString())
                    );
                    // An STX seen in an error state starts a new frame at once, the same as in
                    // WaitSOP.
                    if(data==0x02){
                        Trace.WriteLine("Got SOP in error State - forcing _pkt_state to ReceivePacketState.WAIT_MSG_LEN.\n");
                        Init();
                        _pkt_buff[_pkt_idx++]= data;
                        _pkt_state=ReceivePacketState.WaitMessageLen;
                    }
                    break;

                default: 
                    Trace.WriteLine(
                        string.Format("Unexpected byte:{0} in state:{1} - ignoring",data,_pkt_state)
                    );
                    break;    
            }
            // stop the buffer overflowing
            if (_pkt_idx >= 0xff)
            {
                _pkt_idx = 0xff;
                _pkt_idx--;
                Trace.WriteLine("Packet Buffer Overflow - should not happen!");
            }
     
            return _pkt_state;
        }
        /// <summary>
        /// Each Get reads at the shared cursor when given -1, or moves the cursor to an offset cast
        /// to a byte; the assert requires the start to be no later than _pkt_length - 2, the CRC
        /// high byte.
        /// </summary>
        public byte GetByte(int idx = -1){
            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert(_pkt_idx <= (_pkt_length - 2 ));
            return _pkt_buff[_pkt_idx++];
        }
        public byte[] GetByteArray(int length,int idx=-1){
            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert(_pkt_idx <= (_pkt_length - 2 ));
            Trace.Assert((_pkt_idx+length) <= (_pkt_length - 2 ));
            var ret_data = new byte[length];
            Buffer.BlockCopy(_pkt_buff, _pkt_idx, ret_data, 0, length);
            _pkt_idx+=(byte)length;
            return ret_data;
        }
        public ushort GetUshort(int idx = -1){
            ushort data;
            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert(_pkt_idx <= (_pkt_length - 2 ));
            // Little-endian: bytes 34 12 give 0x1234.
            data=(ushort)(  (_pkt_buff[_pkt_idx+1])*256+(_pkt_buff[_pkt_idx]));
            _pkt_idx+=2;
            return data;
        }
        public ulong GetUlong(int idx = -1){
            long data;
            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert(_pkt_idx <= (_pkt_length - 2 ));
            // Little-endian 32-bit. The top byte is shifted as a long, so a value of 0x80000000 or
            // more stays positive.
            data=((long)(_pkt_buff[_pkt_idx+3]) << 24)+
                 ((_pkt_buff[_pkt_idx+2]) << 16)+
                 ((_pkt_buff[_pkt_idx+1]) <<  8)+
                  (_pkt_buff[_pkt_idx]);
            _pkt_idx+=4;
            return (ulong)data;
        }

        public string GetString(int length, int idx = -1)
        {
            int i;
            var bFoundNull = false;
            var string_builder = new StringBuilder(0x0f);

            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert( _pkt_idx <= (_pkt_length - 2));
            // The cursor always advances by length bytes. Printable ASCII 0x20-0x7E is kept, other
            // control bytes are skipped, and the first NUL stops appending; e.g. 41 42 00 43 with
            // length 4 gives "AB".
            for (i = 0; i < length; i++)
            {
                if (!bFoundNull)
                {
                    var c = (char) (_pkt_buff[_pkt_idx]);

                    // got get to first null.
                    if ((c >= 0x20) && (c < 127)) // ignore any control characters
                        string_builder.Append(c);
                    else if (c == '\0')
                        bFoundNull = true;
                }
                _pkt_idx++;
            }

              return string_builder.ToString();
        }
        
        public float GetFloat(float multiplier, int idx = -1){
            var data = 0.0f;
            if(idx!=-1){
                _pkt_idx=(byte)idx;
            }
            Trace.Assert( _pkt_idx <= (_pkt_length - 2));
            // Unlike GetUshort this is big-endian: bytes 01 2C give 300, and a multiplier of 0.1
            // returns 30.0.
            data = ( ( _pkt_buff[_pkt_idx] << 8 ) + _pkt_buff[( _pkt_idx + 1 )] );
            _pkt_idx += 2;
            return data * multiplier;
        }
   }
}
