/*
 * Runs one I/O sequence, PlcJob, against three PLC classes, each talking to a local protocol
 * server whose memory the test reads and writes directly. Each test starts its server on a free
 * port and points the PLC at it. It then passes a Map saying where that PLC's inputs, outputs and
 * data block sit in server memory. It also passes delegates that reopen the PLC by name and pick
 * out its IP and memory-block settings. The Siemens test then checks that input and output counts
 * limit which bytes are touched.
 */
using MitaBex.HW;
using MitaBex.HW.PLC;
using MitaBex.Settings;
using PlcStandIns;
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;
using static MitaBex.HW.IPLC;

namespace MitaBexHW.Tests
{
    /// <summary>The PLC I/O job of each PLC class against its stand-in server on 127.0.0.1.</summary>
    public class PlcTests
    {
        /// <summary>Where the stand-in keeps a PLC's DI bit, DO bit and the block's bytes.</summary>
        class Map
        {
            /// <summary>
            /// Area names as the server's memory knows them. DI and DO can share one area, as they
            /// do in the Fuji map.
            /// </summary>
            public string DIArea, DOArea, BlockArea;
            /// <summary>
            /// DIBit0 and DOBit0 are the server bit addresses of pin 0, so pin n is at DIBit0 + n.
            /// BlockOffset is a byte offset in server memory, and the PLC address uses half of it:
            /// D with 200 becomes D100.
            /// </summary>
            public int DIBit0, DOBit0, BlockOffset;
        }

        /// <summary>
        /// Assigns through Property.Value, the path the settings grid uses.
        /// </summary>
        static void Set(Property p, object v) => p.Value = v;

        /// <summary>
        /// Configures the PLC as the settings grid does, connects, reads DI, writes DO, writes and reads a memory
        /// block, polls (BitChangedEvent names the mapped pin, MemoryBlockChangedEvent brings the block), and finds
        /// the settings again in a new instance of the same name.
        /// </summary>
        static void PlcJob(PLCBase plc, StandInServer srv, Map m, Func<PLCBase> reopen, Func<SettingObject, (Property ip, Property blocks)> props)
        {
            // props picks the IP and memory-block properties out of this PLC class's own setting
            // type.
            var (ip, blocks) = props(plc.Setting);
            Set(ip, "127.0.0.1");
            // One six-byte block named recipe. Its address is DB1.DBB0 for the DB1 area; otherwise
            // it is the area name followed by the word index.
            Set(blocks, new List<MemoryBlock> { new MemoryBlock("recipe", m.BlockArea == "DB1" ? "DB1.DBB0" : m.BlockArea + (m.BlockOffset / 2), 6, true) });
            var pins = new PinMap();
            pins.Add(new PinInfo(PinFunc.DI, 7, "DOOR", "door closed"));
            plc.PinMap = pins;
            plc.Invalidate();
            Assert.True(plc.Connect());

            // With only input bit 3 set on the server, ReadDI returns 1 << 3 = 8 and ReadBit(3) is
            // true.
            srv.Memory.SetBit(m.DIArea, m.DIBit0 + 3, true);
            Assert.Equal(1u << 3, plc.ReadDI());
            Assert.True(plc.ReadBit(3));

            plc.WriteDOBit(5, true);
            Assert.True(srv.Memory.GetBit(m.DOArea, m.DOBit0 + 5));
            // WriteDO writes the whole output word. 0x0102 sets bits 1 and 8 and clears bit 5,
            // which WriteDOBit had set just before.
            plc.WriteDO(0x0102);
            Assert.True(srv.Memory.GetBit(m.DOArea, m.DOBit0 + 1) && srv.Memory.GetBit(m.DOArea, m.DOBit0 + 8));
            Assert.False(srv.Memory.GetBit(m.DOArea, m.DOBit0 + 5));

            var block = plc.MemoryBlocks[0];
            block.SetData(new byte[] { 1, 2, 3, 4, 5, 6 });
            // WriteBlock sends block.Data to the block's address, and ReadBlock copies the
            // server's bytes back into block.Data.
            plc.WriteBlock(block);
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, srv.Memory.Read(m.BlockArea, m.BlockOffset, 6));
            srv.Memory.Write(m.BlockArea, m.BlockOffset, new byte[] { 9, 8, 7, 6, 5, 4 });
            plc.ReadBlock(block);
            Assert.Equal(new byte[] { 9, 8, 7, 6, 5, 4 }, block.Data);

            // These events let the test thread wait for handlers that run on the polling started
            // by Start.
            var door = new ManualResetEventSlim();
            var recipe = new ManualResetEventSlim();
            plc.BitChangedEvent += (pin, o, n) => { if (pin.Name == "DOOR" && n) door.Set(); };
            plc.MemoryBlockChangedEvent += b => { if (b.Name == "recipe" && b.Data[0] == 42) recipe.Set(); };
            Assert.True(plc.Start());
            // These changes are made only after Start, so polling sees them as changes. DI 7,
            // mapped to DOOR, rises, and the block's first byte becomes 42.
            srv.Memory.SetBit(m.DIArea, m.DIBit0 + 7, true);
            srv.Memory.Write(m.BlockArea, m.BlockOffset, new byte[] { 42 });
            Assert.True(door.Wait(3000), "BitChangedEvent");
            Assert.True(recipe.Wait(3000), "MemoryBlockChangedEvent");
            // Polling is stopped before Disconnect closes the connection.
            plc.Stop();
            plc.Disconnect();
            Assert.False(plc.IsConnected);

            // A new instance with the same name loads the stored settings, including the pin map
            // assigned before Connect.
            var again = reopen();
            var (ip2, blocks2) = props(again.Setting);
            Assert.Equal("127.0.0.1", ip2.Value);
            Assert.Equal("recipe", ((List<MemoryBlock>)blocks2.Value)[0].Name);
            Assert.Equal("DOOR", again.PinMap[PinFunc.DI, 7].Name);
        }

        [Fact]
        public void MelsecIO()
        {
            using (var srv = new MelsecServer())
            {
                // Port 0 lets the server pick a free port, which srv.Port then reports.
                srv.Start(0);
                // open builds the first instance here and the reopened one inside PlcJob.
                Func<PLCBase> open = () => new PlcMelsec("HwTests\\Melsec");
                var plc = open();
                Set(((PlcMelsec.MySetting)plc.Setting).Port, srv.Port);
                PlcJob(plc, srv, new Map { DIArea = "X", DIBit0 = 0x20, DOArea = "Y", DOBit0 = 0x40, BlockArea = "D", BlockOffset = 200 }, open,
                    s => (((PlcMelsec.MySetting)s).IP, ((PlcMelsec.MySetting)s).MemoryBlocks));
            }
        }

        [Fact]
        public void FujiIO()
        {
            using (var srv = new FujiServer())
            {
                srv.Start(0);
                Func<PLCBase> open = () => new PlcFuji("HwTests\\Fuji");
                var plc = open();
                Set(((PlcFuji.MySetting)plc.Setting).Port, srv.Port);
                // DI and DO both sit in WM, one word apart. Word 1000 × 16 bits puts DI 0 at bit
                // 16000, and word 1001 puts DO 0 at bit 16016.
                PlcJob(plc, srv, new Map { DIArea = "WM", DIBit0 = 1000 * 16, DOArea = "WM", DOBit0 = 1001 * 16, BlockArea = "WM", BlockOffset = 4000 }, open,
                    s => (((PlcFuji.MySetting)s).IP, ((PlcFuji.MySetting)s).MemoryBlocks));
            }
        }

        [Fact]
        public void SiemensIO()
        {
            using (var srv = new S7Server())
            {
                srv.Start(0);
                // Here the port reaches the Siemens connection through S7NET_PORT, not through a
                // Port setting as in the other two tests.
                Environment.SetEnvironmentVariable("S7NET_PORT", srv.Port.ToString());
                Func<PLCBase> open = () => new PlcSiemens("HwTests\\Siemens");
                // Inputs start at byte 4 of I (bit 32), outputs at byte 8 of Q (bit 64), and the
                // block at the start of DB1.
                PlcJob(open(), srv, new Map { DIArea = "I", DIBit0 = 4 * 8, DOArea = "Q", DOBit0 = 8 * 8, BlockArea = "DB1", BlockOffset = 0 }, open,
                    s => (((PlcSiemens.MySetting)s).IP, ((PlcSiemens.MySetting)s).MemoryBlocks));

                // With 16 inputs and 16 outputs, the bytes after them are neither read nor written.
                var plc = open();
                // Counts of 16 mean two bytes each: input bytes 4–5 and output bytes 8–9.
                Set(((PlcSiemens.MySetting)plc.Setting).InputCount, 16);
                Set(((PlcSiemens.MySetting)plc.Setting).OutputCount, 16);
                plc.Invalidate();
                Assert.True(plc.Connect());
                // Bytes 4–5 are 0 and bytes 6–7 are 0xFF. ReadDI returning 0 shows nothing past
                // the two input bytes is read.
                srv.Memory.Write("I", 4, new byte[] { 0, 0, 0xFF, 0xFF });
                Assert.Equal(0u, plc.ReadDI());
                srv.Memory.Write("Q", 10, new byte[] { 0xFF, 0xFF });
                // 0x0102 is written low byte first, so Q8 = 2 and Q9 = 1. The 0xFF bytes at Q10–11
                // stay as they were.
                plc.WriteDO(0x0102);
                Assert.Equal(new byte[] { 2, 1, 0xFF, 0xFF }, srv.Memory.Read("Q", 8, 4));
                plc.Disconnect();
            }
        }
    }
}
