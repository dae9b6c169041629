using System;
using System.Text;

namespace ELRITRA
{
    /// <summary>
    /// Common part of the STX/ETX frames: STX, length byte, message id and data, CRC high, CRC
    /// low, ETX. The length byte counts the message id plus the data.
    /// </summary>
    public class STXETX_Packet
    {
        protected byte[] _pkt_buff;
        protected byte _pkt_idx;
        protected int _pkt_length;
        protected CRC_16 _pkt_crc;

        public ushort MessageLength
        {
            get { return _pkt_buff[1]; }
        }

        public byte[] RawBuffer
        {
            get { return _pkt_buff; }
        }

        /// <summary>
        /// Bytes of the whole frame: STX, length byte, message, two CRC bytes and ETX.
        /// </summary>
        public int Length
        {
            get { return Math.Min(MessageLength + 5, _pkt_buff.Length); }
        }

        public byte[] ToBytes()
        {
            var bytes = new byte[Length];
            Buffer.BlockCopy(_pkt_buff, 0, bytes, 0, Length);
            return bytes;
        }

        /// <summary>
        /// The frame as hex bytes; a received frame as far as it was stored (its ETX is not).
        /// </summary>
        public override string ToString()
        {
            int count = (_pkt_length > 0) ? Math.Min(_pkt_length, _pkt_buff.Length) : Length;
            var sb = new StringBuilder(count * 3);
            for (int i = 0; i < count; i++)
            {
                sb.AppendFormat("{0:X2} ", _pkt_buff[i]);
            }
            return sb.ToString().TrimEnd();
        }
    }
}
