// Part of the PLC server stand-ins (see Program.cs): a Mitsubishi Melsec PLC speaking the MC protocol, 1E frame,
// binary code, batch read (01) and batch write (03) in word units, as MitaBex.HW.PLC.PlcMelsec sends them.
using System;
using System.IO;

namespace PlcStandIns
{
    /// <summary>
    /// Request: subheader, PC no, monitoring timer (2), head device (4, LE), device code (20 + letter), points (1) 00,
    /// then 2 bytes per point for a write. Reply: subheader|0x80, completion code 00, then the words read.
    /// Bit devices X, Y, M, B are bit areas (word n of X0020 holds X20..X2F, low byte first); word devices D, W, R
    /// are word areas, little-endian.
    /// </summary>
    public class MelsecServer : StandInServer
    {
        public const byte BatchWordRead = 0x01, BatchWordWrite = 0x03;

        public MelsecServer(PlcMemory memory = null) : base(memory ?? new PlcMemory()) { }

        public static bool IsBitDevice(char dev) => "XYMB".IndexOf(dev) >= 0;
        public static bool IsWordDevice(char dev) => "DWR".IndexOf(dev) >= 0;

        protected override byte[] HandleRequest(Stream s)
        {
            var h = ReadExactly(s, 12);
            if (h == null) return null;
            byte cmd = h[0];
            uint head = BitConverter.ToUInt32(h, 4);
            char dev = (char)h[9];
            int points = h[10] == 0 ? 256 : h[10];
            byte[] data = null;
            if (cmd == BatchWordWrite && (data = ReadExactly(s, points * 2)) == null) return null;
            Log($"cmd={cmd:X2} dev={dev}{head:X} points={points}");

            if (h[8] != 0x20 || !(IsBitDevice(dev) || IsWordDevice(dev)))
                return Error(cmd, 0x10);
            if (IsBitDevice(dev) && head % 16 != 0)
                return Error(cmd, 0x12);
            int offset = IsBitDevice(dev) ? (int)(head / 8) : (int)head * 2;
            if (!Memory.InRange(offset, points * 2))
                return Error(cmd, 0x11);

            switch (cmd)
            {
                case BatchWordRead:
                    var words = Memory.Read(dev.ToString(), offset, points * 2);
                    var reply = new byte[2 + words.Length];
                    reply[0] = (byte)(cmd | 0x80);
                    words.CopyTo(reply, 2);
                    return reply;
                case BatchWordWrite:
                    Memory.Write(dev.ToString(), offset, data);
                    return new byte[] { (byte)(cmd | 0x80), 0x00 };
                default:
                    return Error(cmd, 0x60);
            }
        }

        static byte[] Error(byte cmd, byte code) => new byte[] { (byte)(cmd | 0x80), 0x5B, code };
    }
}
