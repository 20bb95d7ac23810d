/*
 * Checks that PacketBuilder writes each field in the byte order set when it is appended, and that
 * a body appended to a frame keeps its bytes unchanged after the header. It then reads the same
 * builder back from the front, switching order per field to match how each was written.
 */
using MitaBex.Net;
using Xunit;

namespace MitaBex.Tests
{
    public class PacketBuilderTests
    {
        [Fact]
        public void BuildsAndReadsFramesWithPerFieldByteOrder()
        {
            // A header in big-endian order, then a body whose fields switch order one by one.
            var body = new PacketBuilder(PacketBuilder.Endian.Little)
                .AppendUInt16(0x0102)
                .SetEndianess(PacketBuilder.Endian.Big).AppendInt32(-2)
                .SetEndianess(PacketBuilder.Endian.Little).AppendFloat(1.5f)
                .AppendString("OK");
            var frame = new PacketBuilder(PacketBuilder.Endian.Big)
                .AppendByte(0xFB).AppendUInt16(0x5000)
                .AppendPacket(body);

            // Traced byte by byte: FB, then 0x5000 big as 50-00. The body follows as written:
            // 0x0102 little as 02-01, -2 big as FF-FF-FF-FE, 1.5f (0x3FC00000) little as
            // 00-00-C0-3F, and "OK" as 4F-4B.
            Assert.Equal("FB-50-00-02-01-FF-FF-FF-FE-00-00-C0-3F-4F-4B", frame.ToString());

            Assert.Equal(0xFB, frame.GetByte());
            Assert.Equal(0x5000, frame.GetUInt16());
            // Reading this field big-endian would give 0x0201, so the order must be switched
            // before each read.
            frame.SetEndianess(PacketBuilder.Endian.Little);
            Assert.Equal(0x0102, frame.GetUInt16());
            Assert.Equal(-2, frame.SetEndianess(PacketBuilder.Endian.Big).GetInt32());
            Assert.Equal(1.5f, frame.SetEndianess(PacketBuilder.Endian.Little).GetFloat());
            // The argument is a byte count. Two bytes leave nothing behind, which the next line
            // confirms for all 15 bytes.
            Assert.Equal("OK", frame.GetString(2));
            Assert.Empty(frame.GetRemainingBytes());
        }
    }
}
