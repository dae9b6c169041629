using System;
using System.Diagnostics;

namespace ELRITRA
{
    /// <summary>
    /// Carries a packet to event handlers. A received packet must already be decoded and in
    /// GotValidPacket, as the asserts enforce.
    /// </summary>
    internal class PacketDataEventArgs : EventArgs
    {
        public bool Received;
        public STXETX_Packet Packet;
        public bool InitPacket;

        public PacketDataEventArgs(STXETX_Packet pkt, bool sent)
        {
            Received = !sent;
            if (!sent)
            {
                Trace.Assert(pkt.GetType() == typeof(STXETX_ReceivePacket));
                Trace.Assert(((STXETX_ReceivePacket)pkt).ReceiveState == STXETX_ReceivePacket.ReceivePacketState.GotValidPacket);
            }
            Packet = pkt;
        }
    }

    /// <summary>
    /// Wraps a packet for error reporting. ExpectedCRC is computed over the length byte, type and
    /// data; GotCRC is the two CRC bytes that followed them (high byte first).
    /// </summary>
    internal class PacketErrorEventArgs : EventArgs
    {
        public STXETX_Packet Packet;

        public PacketErrorEventArgs(STXETX_Packet rx_pkt)
        {
            Packet = rx_pkt;
        }

        public ushort ExpectedLength
        {
            get { return Packet.MessageLength; }
        }

        public ushort ExpectedCRC
        {
            get { return new CRC_16().Calculate(Packet.RawBuffer, 1, Packet.MessageLength + 1); }
        }

        public ushort GotCRC
        {
            get { return (ushort)((Packet.RawBuffer[Packet.MessageLength + 2] << 8) | Packet.RawBuffer[Packet.MessageLength + 3]); }
        }
    }
}
