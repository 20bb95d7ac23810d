// Part of the PLC server stand-ins (see Program.cs): a Fuji MICREX-SX PLC on its Ethernet interface, serving the
// fast read (00) and write (01) commands on word memory as MitaBex.HW.PlcFuji sends them.
using System;
using System.IO;

namespace PlcStandIns
{
    /// <summary>
    /// Request: 20-byte header (FB 80 80 00 FF 7B FE 00 11 00x5, command at byte 14, 00 00 01, then the length
    /// of what follows, LE), memory type (02 WM, 04 WL, 08 WSM), word address (3, LE), word count (2, LE), then the
    /// words to write. Reply: the same 26-byte layout with 0x81 FB at the start and the status at byte 4, then the
    /// words read. The protocol is little-endian throughout.
    /// </summary>
    public class FujiServer : StandInServer
    {
        public const byte CmdRead = 0x00, CmdWrite = 0x01;
        public const int HeaderLen = 26, MaxWords = 512;
        public const byte StatusOk = 0x00, UndefinedCommand = 0x20, DataSettingError = 0x40,
            MemoryAddressError = 0x44, MemorySizeOver = 0x45;

        public FujiServer(PlcMemory memory = null) : base(memory ?? new PlcMemory(2 * 65536)) { }

        public static string AreaName(byte memType) =>
            memType == 0x02 ? "WM" : memType == 0x04 ? "WL" : memType == 0x08 ? "WSM" : null;

        protected override byte[] HandleRequest(Stream s)
        {
            var h = ReadExactly(s, 20);
            if (h == null) return null;
            int len = h[18] | h[19] << 8;
            var body = ReadExactly(s, len);
            if (body == null) return null;
            if (h[0] != 0xFB || h[8] != 0x11 || len < 6)
                return Reply(h, body, DataSettingError, null);

            byte cmd = h[14];
            string area = AreaName(body[0]);
            int addr = body[1] | body[2] << 8 | body[3] << 16;
            int words = body[4] | body[5] << 8;
            Log($"cmd={cmd:X2} {area}{addr} words={words}");

            if (area == null) return Reply(h, body, MemoryAddressError, null);
            if (words > MaxWords) return Reply(h, body, MemorySizeOver, null);
            if (!Memory.InRange(addr * 2, words * 2)) return Reply(h, body, MemoryAddressError, null);

            switch (cmd)
            {
                case CmdRead:
                    return Reply(h, body, StatusOk, Memory.Read(area, addr * 2, words * 2));
                case CmdWrite:
                    if (len != 6 + words * 2) return Reply(h, body, DataSettingError, null);
                    Memory.Write(area, addr * 2, body, 6, words * 2);
                    return Reply(h, body, StatusOk, null);
                default:
                    return Reply(h, body, UndefinedCommand, null);
            }
        }

        static byte[] Reply(byte[] h, byte[] body, byte status, byte[] data)
        {
            data = data ?? new byte[0];
            var r = new byte[HeaderLen + data.Length];
            Array.Copy(h, r, 20);
            Array.Copy(body, 0, r, 20, Math.Min(6, body.Length));
            r[0] = 0x81; r[1] = 0xFB; r[2] = 0x80; r[3] = 0x80; r[4] = status;
            int rlen = 6 + data.Length;
            r[18] = (byte)rlen; r[19] = (byte)(rlen >> 8);
            data.CopyTo(r, HeaderLen);
            return r;
        }
    }
}
