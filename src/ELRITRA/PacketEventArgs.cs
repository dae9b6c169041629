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
    /// Wraps a packet for error reporting. Its properties read MessageLength and RawBuffer from the
    /// packet as shown.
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
            get { return Packet.MessageLength; }
        }

        public ushort GotCRC
        {
            get { return Packet.RawBuffer[Packet.MessageLength]; }
        }
    }
}
