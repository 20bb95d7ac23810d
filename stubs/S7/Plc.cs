// Stand-in for S7.Net (the S7netplus library, which the registry does not serve): only the members that
// MitaBex.HW.PLC.PlcSiemens calls. It speaks ISO-on-TCP (RFC 1006: TPKT + COTP) and the S7 "setup
// communication", "read var" and "write var" jobs to the PLC's TCP port 102; the environment variable
// S7NET_PORT moves it to another port (tests that don't run as root can't serve 102).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace S7.Net
{
    /// <summary>
    /// Open connects, sends the COTP connection request, checks for its confirm and sends the setup
    /// job; it must run before ReadBytes or Write, whose jobs otherwise fail with "Not connected".
    /// Both split their range into jobs of at most 200 bytes, and each job goes through Job,
    /// SendTpkt and ReceiveTpkt on the one shared stream. Any failure in Open closes the connection
    /// and is rethrown as a PlcException.
    /// </summary>
    public enum CpuType { S7200 = 0, S7300 = 10, S7400 = 20, S71200 = 30, S71500 = 40 }

    /// <summary>Memory areas, valued by their S7 area codes.</summary>
    public enum DataType { Counter = 28, Timer = 29, Input = 129, Output = 130, Memory = 131, DataBlock = 132 }

    public enum VarType { Bit, Byte, Word, DWord, Int, DInt, Real, String, Timer, Counter }

    public class PlcException : Exception
    {
        public PlcException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class Plc
    {
        const int MaxChunk = 200;   // bytes per job, well inside the negotiated PDU

        public string IP { get; }
        public int Port { get; set; } = int.TryParse(Environment.GetEnvironmentVariable("S7NET_PORT"), out var p) ? p : 102;
        public short Rack { get; }
        public short Slot { get; }
        public int ReadTimeout { get; set; } = 10000;
        public int WriteTimeout { get; set; } = 10000;

        TcpClient _tcp;
        NetworkStream _stream;
        ushort _pduRef;

        /// <summary>
        /// The cpu argument is ignored here, and the connection request always uses the TSAPs of a
        /// PG/OP connection. The real library uses the CPU type to choose those TSAPs.
        /// </summary>
        public Plc(CpuType cpu, string ip, short rack, short slot)
        {
            IP = ip; Rack = rack; Slot = slot;
        }

        public bool IsConnected => _tcp != null && _tcp.Connected;

        public void Open()
        {
            try
            {
                Close();
                _tcp = new TcpClient();
                var ar = _tcp.BeginConnect(IP, Port, null, null);
                if (!ar.AsyncWaitHandle.WaitOne(Math.Max(1000, ReadTimeout)))
                    throw new IOException($"Connection to {IP}:{Port} timed out");
                _tcp.EndConnect(ar);
                _tcp.ReceiveTimeout = ReadTimeout;
                _tcp.SendTimeout = WriteTimeout;
                _stream = _tcp.GetStream();

                // COTP connection request: local TSAP 01 00, remote TSAP 03 <rack*32+slot> (PG/OP connection).
                var cr = new List<byte> { 0xE0, 0x00, 0x00, 0x00, 0x01, 0x00,
                    0xC0, 0x01, 0x0A,
                    0xC1, 0x02, 0x01, 0x00,
                    0xC2, 0x02, 0x03, (byte)(Rack * 32 + Slot) };
                cr.Insert(0, (byte)cr.Count);
                SendTpkt(cr.ToArray());
                var cc = ReceiveTpkt();
                if (cc.Length < 2 || cc[1] != 0xD0)
                    throw new PlcException("COTP connection refused");

                // S7 setup communication: 1 job in flight each way, PDU 960.
                Job(new byte[] { 0xF0, 0x00, 0x00, 0x01, 0x00, 0x01, 0x03, 0xC0 }, new byte[0]);
            }
            catch (Exception e)
            {
                Close();
                throw e is PlcException ? e : new PlcException($"Failed to open {IP}:{Port}: {e.Message}", e);
            }
        }

        public void Close()
        {
            _stream?.Close();
            _tcp?.Close();
            _stream = null;
            _tcp = null;
        }

        /// <summary>Reads varCount variables; Byte is the only type the callers use (one byte comes back boxed alone).</summary>
        public object Read(DataType dataType, int db, int startByteAdr, VarType varType, int varCount)
        {
            // Only VarType.Byte is served in this stub, and every other type throws
            // NotSupportedException. The real Read converts all its VarTypes.
            if (varType != VarType.Byte)
                throw new NotSupportedException($"VarType {varType}");
            var data = ReadBytes(dataType, db, startByteAdr, varCount);
            return varCount == 1 ? (object)data[0] : data;
        }

        public byte[] ReadBytes(DataType dataType, int db, int startByteAdr, int count)
        {
            var result = new byte[count];
            for (int off = 0; off < count; off += MaxChunk)
            {
                int n = Math.Min(MaxChunk, count - off);
                var resp = Job(Concat(new byte[] { 0x04, 0x01 }, Item(dataType, db, startByteAdr + off, n)), new byte[0]);
                var d = resp.Data;
                if (d.Length < 4 || d[0] != 0xFF)
                    throw new PlcException($"Read {dataType} DB{db} @{startByteAdr + off}: error 0x{(d.Length > 0 ? d[0] : 0):X2}");
                Array.Copy(d, 4, result, off, n);
            }
            return result;
        }

        /// <summary>Writes a byte or a byte[] from startByteAdr.</summary>
        public void Write(DataType dataType, int db, int startByteAdr, object value)
        {
            // Only a byte or a byte[] is accepted in this stub, and anything else throws. The real
            // Write also encodes many other value types.
            byte[] bytes = value is byte b ? new[] { b } : value as byte[] ?? throw new NotSupportedException(value?.GetType().Name);
            for (int off = 0; off < bytes.Length; off += MaxChunk)
            {
                int n = Math.Min(MaxChunk, bytes.Length - off);
                var data = new byte[4 + n];
                data[0] = 0x00; data[1] = 0x04; data[2] = (byte)((n * 8) >> 8); data[3] = (byte)(n * 8);
                Array.Copy(bytes, off, data, 4, n);
                var resp = Job(Concat(new byte[] { 0x05, 0x01 }, Item(dataType, db, startByteAdr + off, n)), data);
                if (resp.Data.Length < 1 || resp.Data[0] != 0xFF)
                    throw new PlcException($"Write {dataType} DB{db} @{startByteAdr + off}: error 0x{(resp.Data.Length > 0 ? resp.Data[0] : 0):X2}");
            }
        }

        static byte[] Item(DataType area, int db, int startByte, int count)
        {
            int bitAddr = startByte * 8;
            return new byte[] { 0x12, 0x0A, 0x10, 0x02, (byte)(count >> 8), (byte)count, (byte)(db >> 8), (byte)db,
                (byte)area, (byte)(bitAddr >> 16), (byte)(bitAddr >> 8), (byte)bitAddr };
        }

        static byte[] Concat(byte[] a, byte[] b)
        {
            var r = new byte[a.Length + b.Length];
            a.CopyTo(r, 0); b.CopyTo(r, a.Length);
            return r;
        }

        class Response { public byte[] Param, Data; }

        /// <summary>Sends one S7 job (ROSCTR 1) and returns the parameter and data parts of its ack-data.</summary>
        Response Job(byte[] param, byte[] data)
        {
            if (_stream == null)
                throw new PlcException("Not connected");
            var pdu = new List<byte> { 0x02, 0xF0, 0x80, 0x32, 0x01, 0x00, 0x00, (byte)(_pduRef >> 8), (byte)_pduRef++,
                (byte)(param.Length >> 8), (byte)param.Length, (byte)(data.Length >> 8), (byte)data.Length };
            pdu.AddRange(param);
            pdu.AddRange(data);
            SendTpkt(pdu.ToArray());
            var r = ReceiveTpkt();
            // COTP DT header (3 bytes), then the S7 header of an ack-data: 32 03 .. .. ref ref plen plen dlen dlen err err
            if (r.Length < 15 || r[3] != 0x32 || r[4] != 0x03)
                throw new PlcException("Invalid S7 response");
            if (r[13] != 0 || r[14] != 0)
                throw new PlcException($"S7 error class 0x{r[13]:X2} code 0x{r[14]:X2}");
            int plen = (r[9] << 8) | r[10], dlen = (r[11] << 8) | r[12];
            var resp = new Response { Param = new byte[plen], Data = new byte[dlen] };
            Array.Copy(r, 15, resp.Param, 0, plen);
            Array.Copy(r, 15 + plen, resp.Data, 0, dlen);
            return resp;
        }

        void SendTpkt(byte[] payload)
        {
            int len = payload.Length + 4;
            var buf = new byte[len];
            buf[0] = 0x03; buf[2] = (byte)(len >> 8); buf[3] = (byte)len;
            payload.CopyTo(buf, 4);
            _stream.Write(buf, 0, len);
        }

        byte[] ReceiveTpkt()
        {
            var head = ReadExactly(4);
            if (head[0] != 0x03)
                throw new PlcException("Invalid TPKT header");
            return ReadExactly(((head[2] << 8) | head[3]) - 4);
        }

        byte[] ReadExactly(int n)
        {
            var buf = new byte[n];
            for (int got = 0; got < n;)
            {
                int r = _stream.Read(buf, got, n - got);
                if (r <= 0) throw new IOException("Connection closed by the PLC");
                got += r;
            }
            return buf;
        }
    }
}
