using System;
using System.Diagnostics;
using CubeTapeManager3;

namespace ELRITRA
{
    /// <summary>
    /// Builds one outgoing frame: STX, length, message id, data, CRC high byte, CRC low byte, ETX.
    /// </summary>
    public class STXETX_TransmitPacket:STXETX_Packet
    {
        #region constructors
        // the msg_data_len is the actual length of the message component of the packet
        // e.g 0 for a heartbeat and 42 for the largest message.
        private STXETX_TransmitPacket(byte msg_data_len)
        {
            //assert msg_data_len size block here:
            Trace.Assert(
                msg_data_len <= 250
                );
            // The buffer is sized for the largest data length. BuildFinished trims it to what was
            // actually added.
            _pkt_buff=new byte[
                        3  // SOP, msg_len, 
                        +msg_data_len 
                        +2  // CRC
                        +1 // EOP
                        ];
                _pkt_buff[0]=0x02;
                // The length byte counts the message id plus the data, matching the receiver
                // taking length+1 bytes.
                _pkt_buff[1]=(byte)(msg_data_len+1); //+1 to account for the msg_id
        }

        public STXETX_TransmitPacket(ControllerMessage.MessageType msg_id, byte msg_len) : this(msg_len)
        {
        
            _pkt_buff[2]=(byte)msg_id;
            _pkt_idx=3;
            
            // A zero-length message has no data, so its frame is finished here and callers must
            // not call Add.
            if(msg_len==0){
                // for heartbeat - construct packet etc:
                BuildFinished();
            }
        }
                
        #endregion

        // append data to the packet only
        public void Add(byte data){
            Trace.Assert((_pkt_idx)<=(MessageLength+2));
            _pkt_buff[_pkt_idx++]= data;
        }
        public void Add(ushort data){
            Trace.Assert(_pkt_idx+1<=MessageLength+2);
            // Little-endian, matching GetUshort on the receiving side.
            _pkt_buff[_pkt_idx++]= (byte) (data & 0x00ff);
            _pkt_buff[_pkt_idx++]= (byte) (data >> 8 ); //high byte now in low position
        }
        public void Add(UInt32 data){
            Trace.Assert(_pkt_idx+1<= MessageLength+4); // we may yet have to pad 4 bytes
            // Little-endian, matching GetUlong on the receiving side.
            _pkt_buff[_pkt_idx++]= (byte) (data & 0x00ff);
            _pkt_buff[_pkt_idx++]= (byte) ((data >> 8 ) & 0x00ff);
            _pkt_buff[_pkt_idx++]= (byte) ((data >> 16 ) & 0x00ff);
            _pkt_buff[_pkt_idx++]= (byte) ((data >> 24 ) & 0x00ff);
        }
        public void Add(byte[] data){
            Trace.Assert(_pkt_idx + data.Length <= (  MessageLength));
            for(byte i=0;i<data.Length;i++){
                _pkt_buff[_pkt_idx++]= data[i];
            }
        }
        
        // source to specify how many bytes from the byte array to use:
        public void Add(byte[] data, byte data_length){
            Trace.Assert(_pkt_idx + data_length <= (  MessageLength));
            Trace.Assert(data_length <= data.Length);
            for(byte i=0;i<data_length && i<data.Length;i++){
                 _pkt_buff[_pkt_idx++]= data[i];
                }
            }

        public void Add(String data, int data_length = 0)
        {
            // A data_length of 0 means the string's own length. A longer data_length pads the
            // field with NULs, and characters above 0xFF are truncated by the byte cast.
            if (data_length == 0) data_length=data.Length;
            // if the string is shorter than specified pads out with \0's
            Trace.Assert(_pkt_idx + data_length <= ( MessageLength));
            for (byte i = 0; i < data_length; i++)
            {
                if (i < data.Length) _pkt_buff[_pkt_idx++] = ((byte)data[i]);
                    else _pkt_buff[_pkt_idx++] = 0;
                }
        }
         
        // call this once the protocol instance has packaged up the data in the array given to it.
        public void BuildFinished(){
            _pkt_crc= new CRC_16();
            // Must be called once, after the last Add, because it computes the length from
            // _pkt_idx.
            Trace.Assert(_pkt_buff[0]==0x02);

            // get the length of the packet from _pkt_idx:
            byte length = (byte)(_pkt_idx - 2);

            // re-size the array to remove excess bytes, except for Hearbeat onward:
            if (_pkt_buff.Length > (length + 5))
            {
                // The new size, length + 5, adds room for the STX, the length byte, two CRC bytes
                // and the ETX.
                Array.Resize(ref _pkt_buff, (length + 5));
                _pkt_buff[1] = (byte)(length);
            }

            // calculate crc from source, length byte + message msg_id, msg data
            _pkt_crc.Calculate(_pkt_buff, 1, length + 1);

            _pkt_buff[length + 2] = _pkt_crc.high_byte;
            _pkt_buff[length + 3] = _pkt_crc.low_byte;
            _pkt_buff[ length + 4] = 0x03;
        }
   }
}
