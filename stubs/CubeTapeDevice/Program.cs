// Stand-in for the CubeTape device, NOT the real device or its firmware.
// It reads request frames on stdin and writes reply frames on stdout, so socat can put it on a
// pseudo-terminal:  socat PTY,link=COM1,raw,echo=0 EXEC:"mono CubeTapeDevice.exe"
// Frame: STX(0x02) L type data[L-1] CRC_H CRC_L ETX(0x03); CRC-16/CCITT-FALSE over L, type, data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CubeTapeDevice
{
    static class Program
    {
        const byte STX = 0x02, ETX = 0x03;

        static int Main(string[] args)
        {
            var device = new Device();
            Stream input = Console.OpenStandardInput();
            Stream output = Console.OpenStandardOutput();
            var pending = new List<byte>();
            var chunk = new byte[256];
            int n;
            while ((n = input.Read(chunk, 0, chunk.Length)) > 0)
            {
                pending.AddRange(chunk.Take(n));
                byte type;
                byte[] data;
                while (TakeFrame(pending, out type, out data))
                {
                    byte[] reply = device.Handle(type, data);
                    if (reply == null)
                    {
                        continue;
                    }
                    byte[] frame = BuildFrame((byte)(type | 0x80), reply);
                    output.Write(frame, 0, frame.Length);
                    output.Flush();
                }
            }
            return 0;
        }

        /// <summary>
        /// Takes the first good frame out of the pending bytes and drops what comes before it
        /// (noise, frames with a bad CRC or no ETX). An STX whose frame has not fully arrived is
        /// kept, but does not hold up a good frame found after it, so a stray STX cannot block
        /// the line. Returns false when no good frame is complete yet.
        /// </summary>
        static bool TakeFrame(List<byte> pending, out byte type, out byte[] data)
        {
            type = 0;
            data = null;
            int keepFrom = pending.Count;               // first STX that may still become a frame
            for (int at = pending.IndexOf(STX); at >= 0; at = pending.IndexOf(STX, at + 1))
            {
                int len = at + 1 < pending.Count ? pending[at + 1] : -1;   // type + data
                if (len < 0 || at + len + 5 > pending.Count)              // STX L ... CRC_H CRC_L ETX
                {
                    keepFrom = Math.Min(keepFrom, at);
                    continue;
                }
                byte[] frame = pending.Skip(at).Take(len + 5).ToArray();
                ushort crc = Crc16(frame, 1, len + 1);
                if (len < 1 || frame[len + 2] != (crc >> 8) || frame[len + 3] != (crc & 0xFF) || frame[len + 4] != ETX)
                    continue;
                pending.RemoveRange(0, at + len + 5);
                type = frame[2];
                data = frame.Skip(3).Take(len - 1).ToArray();
                return true;
            }
            pending.RemoveRange(0, keepFrom);
            return false;
        }

        static byte[] BuildFrame(byte type, byte[] data)
        {
            var frame = new List<byte> { STX, (byte)(data.Length + 1), type };
            frame.AddRange(data);
            ushort crc = Crc16(frame.ToArray(), 1, data.Length + 2);
            frame.Add((byte)(crc >> 8));
            frame.Add((byte)(crc & 0xFF));
            frame.Add(ETX);
            return frame.ToArray();
        }

        /// <summary>CRC-16/CCITT-FALSE: poly 0x1021, init 0xFFFF, MSB first, no final XOR.</summary>
        static ushort Crc16(byte[] buf, int start, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = start; i < start + count; i++)
            {
                crc ^= (ushort)(buf[i] << 8);
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
