using Automation.BDaq;
using LightStandIn;
using MitaBex.HW;
using MitaBex.HW.LightController;
using System;
using RobotStandIns;
using System.Threading;
using Xunit;

namespace MitaBexHW.Tests
{
    public class DaqLightTests
    {
        [Fact]
        public void AdvantechDaqReadsWritesAndPolls()
        {
            const int card = 7;
            var daq = new AdvantechDaq();
            Assert.True(daq.Connect(card));
            Assert.Equal(32, daq.DIBitCount);

            DeviceStore.SetDI(card, 1, 0x05);
            Assert.Equal(0x05, daq.ReadDIPort(1));
            Assert.True(daq.ReadDIBit(8) && !daq.ReadDIBit(9) && daq.ReadDIBit(1, 2));
            Assert.Equal(new byte[] { 0, 5, 0, 0 }, daq.ReadDI());

            daq.WriteDOBit(10, true);
            daq.WriteDOPort(2, 0xA0);
            Assert.Equal(0x04, DeviceStore.GetDO(card, 1));
            Assert.Equal(0xA0, daq.ReadDOPort(2));
            daq.WriteDigitalPin(new PinInfo(PinFunc.DO, 0, "LAMP", ""), true);
            Assert.True(daq.ReadDigitalPin(new PinInfo(PinFunc.DO, 0, "LAMP", "")));
            Assert.Equal(new byte[] { 1, 4, 0xA0, 0 }, daq.ReadDO());

            var map = new PinMap();
            map.Add(new PinInfo(PinFunc.DI, 20, "SENSOR", "part present"));
            daq.PinMap = map;
            var seen = new ManualResetEventSlim();
            daq.DIOPinStateChanged += (pin, o, n) => { if (pin.Name == "SENSOR" && n) seen.Set(); };
            Assert.True(daq.Start());
            DeviceStore.SetDIBit(card, 20, true);
            Assert.True(seen.Wait(2000), "DIOPinStateChanged");
            daq.Stop();
            daq.Disconnect();
        }

        [Fact]
        public void NoatechSendsChannelCommands()
        {
            using (var pty = new PtyPair())
            using (var standIn = new NoatechStandIn())
            {
                standIn.Start(pty.Device2);
                var lc = new NoatechLightController();
                // The controller opens the pty itself (tests/run.sh preloads stubs/PtySerial into Mono).
                ((NoatechLightController.MySetting)lc.Setting).PortName.Value = pty.Device1;
                Assert.True(lc.Connect());

                lc.SetEnable(1, true);
                lc.SetValue(2, 50);
                lc.SetValue(0, 130);
                for (int i = 0; i < 50 && standIn.Commands.Count < 3; i++) Thread.Sleep(50);
                Assert.Equal(new[] { "CCH11", "WCH2127", "WCH0255" }, standIn.Commands.ToArray());
                Assert.True(standIn.Enabled[1]);
                lc.Disconnect();
                Assert.False(lc.Connected);
            }
        }
    }
}
