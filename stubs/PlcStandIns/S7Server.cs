// Part of the PLC server stand-ins (see Program.cs): a Siemens S7 CPU on ISO-on-TCP (RFC 1006), serving the S7
// jobs "setup communication", "read var" and "write var" on byte areas, as the S7.Net stand-in (stubs/S7) sends them.
using System;
using System.Collections.Generic;
using System.IO;

namespace PlcStandIns
{
    /// <summary>
    /// TPKT (03 00 len) carries COTP: a connection request (E0) gets a confirm (D0); a data TPDU (F0) carries one S7
    /// PDU. Areas: inputs 0x81 "I", outputs 0x82 "Q", flags 0x83 "M", data blocks 0x84 "DB&lt;n&gt;".
    /// </summary>
    public class S7Server : StandInServer
    {
        /// <summary>
        /// Answers ISO-on-TCP connection requests, then S7 setup-communication, read-var and
        /// write-var jobs on PlcMemory byte areas, with an ack-data reply and a return code for
        /// each item. The setup reply always offers a PDU size of 480 and one job each way,
        /// ignoring what the caller asked for, whereas a real CPU answers with the smaller of its
        /// own and the requested values.
        /// </summary>
        public const ushort PduSize = 480;

        public S7Server(PlcMemory memory = null) : base(memory ?? new PlcMemory()) { }

        public static string AreaName(byte area, int db) =>
            area == 0x81 ? "I" : area == 0x82 ? "Q" : area == 0x83 ? "M" : area == 0x84 ? "DB" + db : null;

        protected override byte[] HandleRequest(Stream s)
        {
            var head = ReadExactly(s, 4);
            if (head == null || head[0] != 0x03) return null;
            var p = ReadExactly(s, ((head[2] << 8) | head[3]) - 4);
            if (p == null || p.Length < 2) return null;

            if (p[1] == 0xE0)   // connection request: confirm with the same parameters, references swapped
            {
                // Any TSAP is confirmed here, so a wrong rack or slot still connects, unlike a
                // real CPU, which refuses an unknown destination TSAP.
                var cc = new byte[p.Length];
                Array.Copy(p, cc, p.Length);
                cc[1] = 0xD0;
                cc[2] = p[4]; cc[3] = p[5]; cc[4] = 0x00; cc[5] = 0x01;
                return Tpkt(cc);
            }
            if (p[1] != 0xF0 || p.Length < 3 + 10 || p[3] != 0x32 || p[4] != 0x01)
                return null;

            int plen = (p[9] << 8) | p[10], dlen = (p[11] << 8) | p[12];
            var param = new byte[plen];
            var data = new byte[dlen];
            Array.Copy(p, 13, param, 0, plen);
            Array.Copy(p, 13 + plen, data, 0, dlen);
            byte[] rparam, rdata;
            switch (param[0])
            {
                case 0xF0:
                    rparam = new byte[] { 0xF0, 0x00, 0x00, 0x01, 0x00, 0x01, PduSize >> 8, PduSize & 0xFF };
                    rdata = new byte[0];
                    break;
                case 0x04:
                    rparam = new byte[] { 0x04, param[1] };
                    rdata = ReadVar(param);
                    break;
                case 0x05:
                    rparam = new byte[] { 0x05, param[1] };
                    rdata = WriteVar(param, data);
                    break;
                default:
                    return Tpkt(AckData(p, new byte[] { param[0] }, new byte[0], 0x84, 0x04));
            }
            return Tpkt(AckData(p, rparam, rdata, 0, 0));
        }

        class Item { public string Area; public int Offset, Count; }

        static List<Item> Items(byte[] param)
        {
            var items = new List<Item>();
            for (int i = 0, at = 2; i < param[1]; i++, at += 12)
            {
                int count = (param[at + 4] << 8) | param[at + 5];
                int db = (param[at + 6] << 8) | param[at + 7];
                int bitAddr = (param[at + 9] << 16) | (param[at + 10] << 8) | param[at + 11];
                items.Add(new Item { Area = AreaName(param[at + 8], db), Offset = bitAddr / 8, Count = count });
            }
            return items;
        }

        byte[] ReadVar(byte[] param)
        {
            var r = new List<byte>();
            var items = Items(param);
            for (int i = 0; i < items.Count; i++)
            {
                var it = items[i];
                Log($"read {it.Area} @{it.Offset} x{it.Count}");
                if (it.Area == null) { r.AddRange(new byte[] { 0x0A, 0x00, 0x00, 0x00 }); continue; }
                if (!Memory.InRange(it.Offset, it.Count)) { r.AddRange(new byte[] { 0x05, 0x00, 0x00, 0x00 }); continue; }
                r.AddRange(new byte[] { 0xFF, 0x04, (byte)((it.Count * 8) >> 8), (byte)(it.Count * 8) });
                r.AddRange(Memory.Read(it.Area, it.Offset, it.Count));
                if (it.Count % 2 == 1 && i < items.Count - 1) r.Add(0);
            }
            return r.ToArray();
        }

        byte[] WriteVar(byte[] param, byte[] data)
        {
            var r = new List<byte>();
            int at = 0;
            foreach (var it in Items(param))
            {
                int bytes = data[at + 1] == 0x04 ? ((data[at + 2] << 8) | data[at + 3]) / 8 : (data[at + 2] << 8) | data[at + 3];
                Log($"write {it.Area} @{it.Offset} x{bytes}");
                if (it.Area == null) r.Add(0x0A);
                else if (!Memory.InRange(it.Offset, bytes)) r.Add(0x05);
                else { Memory.Write(it.Area, it.Offset, data, at + 4, bytes); r.Add(0xFF); }
                at += 4 + bytes + bytes % 2;
            }
            return r.ToArray();
        }

        /// <summary>COTP DT header and an S7 ack-data (ROSCTR 3) answering the job in request p.</summary>
        static byte[] AckData(byte[] p, byte[] param, byte[] data, byte errClass, byte errCode)
        {
            var r = new List<byte> { 0x02, 0xF0, 0x80, 0x32, 0x03, 0x00, 0x00, p[7], p[8],
                (byte)(param.Length >> 8), (byte)param.Length, (byte)(data.Length >> 8), (byte)data.Length, errClass, errCode };
            r.AddRange(param);
            r.AddRange(data);
            return r.ToArray();
        }

        static byte[] Tpkt(byte[] payload)
        {
            var r = new byte[payload.Length + 4];
            r[0] = 0x03; r[2] = (byte)(r.Length >> 8); r[3] = (byte)r.Length;
            payload.CopyTo(r, 4);
            return r;
        }
    }
}
