/*
 * Checks AdvantechDaq on card 7: digital reads and writes by port, by bit and by pin, and the
 * polling that raises DIOPinStateChanged. DeviceStore sets the card's inputs and reads its outputs
 * directly, so every value the driver reports can be compared with what was set.
 */
using Automation.BDaq;
using MitaBex.HW;
using System.Threading;
using Xunit;

namespace MitaBexHW.Tests
{
    public class DaqTests
    {
        [Fact]
        public void AdvantechDaqReadsWritesAndPolls()
        {
            const int card = 7;
            var daq = new AdvantechDaq();
            Assert.True(daq.Connect(card));
            Assert.Equal(32, daq.DIBitCount);

            // Bit numbers run port × 8 + bit. So 0x05 on port 1 sets bits 8 and 10 and clears bit
            // 9, and ReadDIBit(1, 2) names bit 10.
            DeviceStore.SetDI(card, 1, 0x05);
            Assert.Equal(0x05, daq.ReadDIPort(1));
            Assert.True(daq.ReadDIBit(8) && !daq.ReadDIBit(9) && daq.ReadDIBit(1, 2));
            Assert.Equal(new byte[] { 0, 5, 0, 0 }, daq.ReadDI());

            // Bit 10 is port 1 bit 2, so port 1 reads 0x04.
            daq.WriteDOBit(10, true);
            daq.WriteDOPort(2, 0xA0);
            Assert.Equal(0x04, DeviceStore.GetDO(card, 1));
            Assert.Equal(0xA0, daq.ReadDOPort(2));
            // DO pin 0 is port 0 bit 0, which makes port 0 read 1 in the full DO read.
            daq.WriteDigitalPin(new PinInfo(PinFunc.DO, 0, "LAMP", ""), true);
            Assert.True(daq.ReadDigitalPin(new PinInfo(PinFunc.DO, 0, "LAMP", "")));
            Assert.Equal(new byte[] { 1, 4, 0xA0, 0 }, daq.ReadDO());

            var map = new PinMap();
            map.Add(new PinInfo(PinFunc.DI, 20, "SENSOR", "part present"));
            daq.PinMap = map;
            var seen = new ManualResetEventSlim();
            // Only the SENSOR pin going high sets the event. Start has to run before the bit
            // changes for the change to be seen.
            daq.DIOPinStateChanged += (pin, o, n) => { if (pin.Name == "SENSOR" && n) seen.Set(); };
            Assert.True(daq.Start());
            // Bit 20 is port 2 bit 4, the index of the SENSOR pin.
            DeviceStore.SetDIBit(card, 20, true);
            Assert.True(seen.Wait(2000), "DIOPinStateChanged");
            daq.Stop();
            daq.Disconnect();
        }
    }
}
