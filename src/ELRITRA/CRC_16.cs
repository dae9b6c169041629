/*
 * Computes a running 16-bit CRC held in _crc: Init resets it, each Update folds in more bytes, and
 * CalculatedCRC or its two byte properties read the result. Calculate resets and sums a range in
 * one call, so any earlier Update calls are lost.
 */
namespace ELRITRA
{
    /// <summary>
    /// CRC-16/CCITT-FALSE: polynomial 0x1021, initial value 0xFFFF, MSB first, no final XOR.
    /// Running it on over the two CRC bytes (high byte first) leaves zero.
    /// </summary>
    public class CRC_16
    {
        private const ushort Polynomial = 0x1021;
        private ushort _crc;

        public CRC_16()
        {
            Init();
        }

        public void Init()
        {
            _crc = 0xFFFF;
        }

        public void Update(byte data)
        {
            // The byte is XORed into the top eight bits, then each of eight shifts folds in the
            // polynomial whenever a 1 leaves bit 15.
            _crc ^= (ushort)(data << 8);
            for (int bit = 0; bit < 8; bit++)
            {
                _crc = (_crc & 0x8000) != 0 ? (ushort)((_crc << 1) ^ Polynomial) : (ushort)(_crc << 1);
            }
        }

        public void Update(byte[] data)
        {
            foreach (byte b in data)
            {
                Update(b);
            }
        }

        /// <summary>
        /// Because start is a byte, a range can only begin within the first 256 bytes of buf.
        /// </summary>
        public ushort Calculate(byte[] buf, byte start, int count)
        {
            Init();
            for (int i = start; i < start + count; i++)
            {
                Update(buf[i]);
            }
            return _crc;
        }

        public ushort CalculatedCRC
        {
            get { return _crc; }
        }

        public byte high_byte
        {
            get { return (byte)(_crc >> 8); }
        }

        public byte low_byte
        {
            get { return (byte)(_crc & 0xFF); }
        }
    }
}
