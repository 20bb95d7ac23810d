using System;
using System.Text;
using System.Net.Sockets;
using System.Collections.Generic;
using System.IO.Ports;

namespace MitaBex.Net
{
    /// <summary>
    /// Holds one byte list for both writing and reading. Appends always go to the end and never
    /// move BytePosition; the Get methods read from BytePosition and advance it by the field size.
    /// Multi-byte fields use the order held in Endianess at the moment of each call.
    /// </summary>
    public class PacketBuilder
    {
        /// <summary>
        /// describe the byte order
        /// </summary>
        public enum Endian
        {
            Little, Big,
        }
        /// <summary>
        /// Packet buffer
        /// </summary>
        public List<byte> Buffer { get; set; } = new List<byte>();
        /// <summary>
        /// current position
        /// </summary>
        public int BytePosition
        {
            // Index of the next byte to read, from 0 to Buffer.Count. Only the Get methods advance
            // it.
            get; set;
        }
        /// <summary>
        /// get the remaining bytes with the current position
        /// </summary>
        /// <returns></returns>
        public List<byte> GetRemainingBytes()
        {
            // Returns a copy. It is empty when BytePosition equals Buffer.Count.
            return Buffer.GetRange(BytePosition, Buffer.Count - BytePosition);
        }
        /// <summary>
        /// Byte order of the packet
        /// </summary>
        public Endian Endianess { get; protected set; }
        /// <summary>
        /// Affects only later appends and reads. Bytes already in the buffer are not reordered, so
        /// a packet can mix byte orders field by field.
        /// </summary>
        public PacketBuilder SetEndianess(Endian temporary_endian)
        {
            this.Endianess = temporary_endian;
            return this;
        }
        public PacketBuilder(Endian endianess = Endian.Little, List<byte> buffer = null)
        {
            this.Endianess = endianess;
            // The caller's list is used as is, not copied, so the caller and this builder see each
            // other's changes.
            this.Buffer = buffer == null ? new List<byte>() : buffer;
        }
        public PacketBuilder Clear()
        {
            Buffer.Clear();
            BytePosition = 0;
            return this;
        }
        #region Bytes
        /// <summary>
        /// append a byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendByte(byte value)
        {
            Buffer.Add(value);
            return this;
        }
        /// <summary>
        /// Retrieve a Byte and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public byte GetByte()
        {
            // The increment runs before the indexer, so reading past the end throws with
            // BytePosition already one further on.
            return Buffer[BytePosition++];
        }
        #endregion
        #region String
        /// <summary>
        /// Append a string with the ascii Encoding
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public PacketBuilder AppendString(string txt)
        {
            // No length or terminator is written, so the reader must know the byte count to pass
            // to GetString. Characters outside ASCII become '?' (0x3F).
            foreach (var b in Encoding.ASCII.GetBytes(txt))
                AppendByte(b);
            return this;
        }
        /// <summary>
        /// Retrieves an ascii string of any size
        /// </summary>
        /// <param name="length">byte length of the string</param>
        /// <returns></returns>
        public string GetString(int length)
        {
            // GetRange throws before the position moves if fewer than length bytes remain. Bytes
            // above 0x7F decode as '?'.
            List<byte> t = Buffer.GetRange(BytePosition, length);
            BytePosition += length;
            return Encoding.ASCII.GetString(t.ToArray());
        }
        public PacketBuilder AppendBytes(byte[] bytes)
        {
            Buffer.AddRange(bytes);
            return this;
        }
        public List<byte> GetBytes(int length)
        {
            // Returns a copy of the bytes and advances past them.
            List<byte> t = Buffer.GetRange(BytePosition, length);
            BytePosition += length;
            return t;
        }
        #endregion
        #region Char
        /// <summary>
        /// Append a char as a single byte
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendChar(char value)
        {
            // Keeps only the low 8 bits, so 'é' (U+00E9) becomes 0xE9 and U+0100 becomes 0x00.
            // GetChar widens the byte back, so only chars below 256 round-trip.
            Buffer.Add((byte)value);
            return this;
        }
        /// <summary>
        /// Retrieve a char (1 byte) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public char GetChar()
        {
            return (char)Buffer[BytePosition++];
        }
        #endregion
        #region UInt16
        /// <summary>
        /// Append a UInt16
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendUInt16(ushort value)
        {
            // BitConverter gives the host's order, little-endian on x86 and x64 Windows. Reversing
            // then yields big-endian. For example, 0x1234 is written as 34 12 when Little and as
            // 12 34 when Big.
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a UInt16 (2 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public UInt16 GetUInt16()
        {
            // Read and write must use the same Endianess. Bytes 12 34 read as 0x1234 when Big and
            // as 0x3412 when Little.
            byte[] buffer = Buffer.GetRange(BytePosition, 2).ToArray();
            BytePosition += 2;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToUInt16(buffer, 0);
        }
        #endregion
        #region Int16
        /// <summary>
        /// Append a SInt16
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendInt16(short value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a SInt16 (2 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public Int16 GetInt16()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 2).ToArray();
            BytePosition += 2;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToInt16(buffer, 0);
        }
        #endregion
        #region UInt32
        /// <summary>
        /// Append a UInt32
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendUInt32(uint value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a UInt32 (4 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public UInt32 GetUInt32()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 4).ToArray();
            BytePosition += 4;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToUInt32(buffer, 0);
        }
        #endregion
        #region Int32
        /// <summary>
        /// Append a SInt32
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendInt32(int value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a SInt32 (4 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public Int32 GetInt32()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 4).ToArray();
            BytePosition += 4;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToInt32(buffer, 0);
        }
        #endregion
        #region UInt64
        /// <summary>
        /// Append a UInt64
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendUInt64(UInt64 value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a UInt64 (8 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public UInt64 GetUInt64()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 8).ToArray();
            BytePosition += 8;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToUInt64(buffer, 0);
        }
        #endregion
        #region Int64
        /// <summary>
        /// Append a SInt64
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendInt64(Int64 value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a SInt64 (8 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public Int64 GetInt64()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 8).ToArray();
            BytePosition += 8;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToInt64(buffer, 0);
        }
        #endregion
        #region Float (Single)
        /// <summary>
        /// Append a float
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public PacketBuilder AppendFloat(float value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a Float (single) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public float GetFloat()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 4).ToArray();
            BytePosition += 4;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToSingle(buffer, 0);
        }
        #endregion
        #region Double
        public PacketBuilder AppendDouble(double value)
        {
            var buffer = BitConverter.GetBytes(value);
            if (Endianess == Endian.Big)
                Array.Reverse(buffer);
            Buffer.AddRange(buffer);
            return this;
        }
        /// <summary>
        /// Retrieve a Double (8 bytes) and auto-increment the BytePosition property
        /// </summary>
        /// <returns></returns>
        public double GetDouble()
        {
            byte[] buffer = Buffer.GetRange(BytePosition, 8).ToArray();
            BytePosition += 8;

            if (Endianess == Endian.Big)
                Array.Reverse(buffer);

            return BitConverter.ToDouble(buffer, 0);
        }
        #endregion
        #region Utils
        public PacketBuilder AppendPacket(PacketBuilder packet)
        {
            // Copies the other packet's bytes unchanged. Its endianness and BytePosition play no
            // part.
            Buffer.AddRange(packet.Buffer);
            return this;
        }

        public void Send(NetworkStream network_stream)
        {
            // Writes the whole buffer, however far BytePosition has read, and leaves it intact.
            // Calling again sends the same bytes.
            network_stream.Write(this.Buffer.ToArray(), 0, this.Buffer.Count);
        }

        public void Send(SerialPort sp)
        {
            sp.Write(this.Buffer.ToArray(), 0, this.Buffer.Count);

        }
        public override string ToString()
        {
            // Hex pairs joined by '-', for example "12-34". An empty buffer gives "".
            return BitConverter.ToString(this.Buffer.ToArray());
        }
        #endregion
    }

}
