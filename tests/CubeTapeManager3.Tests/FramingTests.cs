/*
 * Checks the STX/ETX framing from both ends. One test checks the CRC against the CCITT-FALSE check
 * value. Others check a built read-setting request against its byte layout and CRC residue, and
 * check that the receiver skips noise, reports a damaged byte through Trace, returns a 32-bit
 * value unchanged and starts over on a new STX after an error.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using ELRITRA;
using Xunit;

namespace CubeTapeManager3.Tests
{
    /// <summary>
    /// The STX/ETX framing and its CRC, as the program's packets build and decode them.
    /// </summary>
    public class FramingTests
    {
        /// <summary>
        /// Pushes the bytes one at a time, as a serial port delivers them, and returns the receiver
        /// in the state the last byte left it in.
        /// </summary>
        private static STXETX_ReceivePacket Feed(IEnumerable<byte> bytes)
        {
            var rx = new STXETX_ReceivePacket();
            foreach (byte b in bytes)
            {
                rx.Receive(b);
            }
            return rx;
        }

        private static byte[] ReadFirmwareRequest()
        {
            // The tests expect this request for setting 1 framed as 02 02 02 01, CRC high, CRC
            // low, 03; the length 2 counts the type and the setting id.
            return new ControllerMessage().BuildReadSetting(1).ToBytes();
        }

        [Fact]
        public void CrcIsCcittFalse()
        {
            var crc = new CRC_16();
            crc.Update(Encoding.ASCII.GetBytes("123456789"));
            // 0x29B1 is the standard check value of CRC-16/CCITT-FALSE for "123456789".
            Assert.Equal(0x29B1, crc.CalculatedCRC);
        }

        [Fact]
        public void TransmittedFrameIsReceivedWithCrcResidueZero()
        {
            byte[] frame = ReadFirmwareRequest();
            Assert.Equal(new byte[] { 0x02, 0x02, 0x02, 0x01 }, new[] { frame[0], frame[1], frame[2], frame[3] });
            Assert.Equal(0x03, frame[frame.Length - 1]);

            var crc = new CRC_16();
            for (int i = 1; i < frame.Length - 1; i++)
            {
                crc.Update(frame[i]);
            }
            // With no final XOR, running the CRC on through its own two bytes, high byte first,
            // brings it to zero.
            Assert.Equal(0, crc.CalculatedCRC);

            // The noise includes an ETX and 0xFF before the STX, and the receiver has to skip all
            // of it.
            var noisy = new List<byte> { 0x55, 0x03, 0xFF };
            noisy.AddRange(frame);
            STXETX_ReceivePacket rx = Feed(noisy);
            Assert.Equal(STXETX_ReceivePacket.ReceivePacketState.GotValidPacket, rx.ReceiveState);
            Assert.Equal(2, rx.MessageLength);
            // Index 3 is the first byte after STX, length and type, which is the setting id 0x01.
            Assert.Equal(0x01, rx.GetByte(3));
        }

        [Fact]
        public void DamagedByteIsReportedAsCrcError()
        {
            byte[] frame = ReadFirmwareRequest();
            // Flipping one bit of the setting id leaves the stored CRC wrong for the frame.
            frame[3] ^= 0x10;
            var trace = new Recorder();
            // The error is only observed through Trace, so a listener records it; finally removes
            // the listener so later tests do not write into it.
            Trace.Listeners.Add(trace);
            STXETX_ReceivePacket rx;
            try
            {
                rx = Feed(frame);
            }
            finally
            {
                Trace.Listeners.Remove(trace);
            }
            Assert.Contains("CRC Error", trace.Text.ToString());
            Assert.Equal(STXETX_ReceivePacket.ReceivePacketState.CRCError, rx.ReceiveState);
        }

        [Fact]
        public void UintIsSentAndReadBackAsTheSameNumber()
        {
            var tx = new STXETX_TransmitPacket(ControllerMessage.MessageType.WriteSetting, 5);
            tx.Add((byte)1);
            tx.Add(0x89ABCDEFu);
            tx.BuildFinished();
            // Index 4 follows STX, length, type and the setting id 1, so the four bytes of the
            // uint must come back in the order Add wrote them.
            Assert.Equal(0x89ABCDEFul, Feed(tx.ToBytes()).GetUlong(4));
        }

        [Fact]
        public void NewStxAfterAnErrorStartsAFreshFrame()
        {
            var rx = new STXETX_ReceivePacket();
            rx.Receive(0x02);
            rx.Receive(0x05);
            // The receiver is stopped after STX and a length of 5. The frame fed next must start
            // over at its own STX rather than be counted toward those five bytes.
            rx.ReceiveState = STXETX_ReceivePacket.ReceivePacketState.TimeoutError;
            foreach (byte b in ReadFirmwareRequest())
            {
                rx.Receive(b);
            }
            Assert.Equal(STXETX_ReceivePacket.ReceivePacketState.GotValidPacket, rx.ReceiveState);
            Assert.Equal(0x01, rx.GetByte(3));
        }

        private class Recorder : TraceListener
        {
            public readonly StringBuilder Text = new StringBuilder();
            public override void Write(string message) { Text.Append(message); }
            public override void WriteLine(string message) { Text.AppendLine(message); }
        }
    }
}
