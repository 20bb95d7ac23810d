/*
 * Drives FanucRobotClient against a local bridge server. The test configures the client through
 * its setting, connects, and checks that the data table becomes the bridge's entry list. It also
 * checks that integer, real and pose registers round-trip, that polling raises pose and I/O
 * events, and that the settings persist under the client's name. The bridge's dictionaries are
 * seeded before connecting and read afterwards to see what the client wrote.
 */
using System.Collections.Generic;
using System.Linq;
using MitaBex.HW;
using MitaBex.Robotics;
using MitaBex.Robotics.Fanuc;
using RobotStandIns;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class FanucTests
    {
        [Fact]
        public void ConnectPollPoseAndIOReadWriteRegisters()
        {
            using (var bridge = new FanucBridgeStandIn(0))
            {
                bridge.Start();
                // Later, pose.X, pose.Z and AuxAxis9 read 800, 900 and 30, the entries at indices
                // 2, 4 and 10 of this array.
                bridge.CurrentPose[1] = new double[] { -1, 1, 800, 0, 900, 180, 0, 90, 10, 20, 30 };
                bridge.IntReg[1] = 3;
                // Register 2 is later expected to change from 7 to 4 once SendSignal("DONE") is
                // sent.
                bridge.IntReg[2] = 7;

                var client = new FanucRobotClient("RoboticsTests\\Fanuc");
                var s = (FanucRobotClient.MySetting)client.Setting;
                s.IP.Value = "127.0.0.1";
                s.ServicePort.Value = bridge.Port;
                // A 20 ms poll interval keeps the waits below short.
                s.PollInterval.Value = 20;
                var pins = new PinMap();
                // Input pin 3 is START and output pin 4 is DONE; these names appear in the events
                // list.
                pins.AddRange(new PinInfo(PinFunc.INPUT, 3, "START", ""), new PinInfo(PinFunc.OUTPUT, 4, "DONE", ""));
                s.PinMap.Value = pins;
                s.DataTable.Value = new List<DataEntry>
                {
                    new DataEntry { Type = DataType.CurrentPose, Group = 1 },
                    new DataEntry { Type = DataType.IntRegister, StartIndex = 1, EndIndex = 5 },
                    new DataEntry { Type = DataType.RealRegister, StartIndex = 1, EndIndex = 2 },
                    new DataEntry { Type = DataType.PoseRegister, Group = 1, StartIndex = 1, EndIndex = 10 },
                };

                Assert.True(client.Connect());
                var session = bridge.Sessions.Single();
                // Connect sends each data-table entry to the bridge as one text line, in table
                // order. For example, the integer range 1 to 5 becomes "INT_REG 1 5".
                Assert.Equal(new[] { "CRR_POS 1", "INT_REG 1 5", "REAL_REG 1 2", "POS_REG 1 1 10" }, session.Entries);
                Assert.Equal("127.0.0.1", session.RobotAddress);

                client.SetInt32Value(5, 42);
                client.SetRealValue(2, 1.25);
                var preg = new RobotPoseEx(new RobotPose(1, 2, 3, 4, 5, 6), 7, 8, 9, RobotCoordinate.U2, 1);
                client.SetPoseValue(4, preg);
                Assert.Equal(42, client.GetInt32Value(5));
                Assert.Equal(1.25, client.GetRealValue(2));
                var back = client.GetPoseValue(4);
                Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6, 7, 8, 9 }, new[] { back.X, back.Y, back.Z, back.Rx, back.Ry, back.Rz, back.AuxAxis7, back.AuxAxis8, back.AuxAxis9 });
                // The bridge keys pose registers by (group, index), so register 4 of group 1 is
                // under (1, 4).
                Assert.Equal(new[] { 1.0, 1 }, bridge.PosReg[System.Tuple.Create(1, 4)].Take(2));

                var events = new List<string>();
                RobotPoseEx pose = null;
                client.CurrentPoseReceivedEvent += p => pose = p;
                client.InputChangedEvent += p => { lock (events) events.Add("IN " + p.Name); };
                client.OutputChangedEvent += p => { lock (events) events.Add("OUT " + p.Name); };
                client.StartPolling();
                // Waits until the poll thread has raised two events. events is locked because the
                // handlers run on that thread.
                StandIn.WaitFor(() => { lock (events) return events.Count >= 2; });
                // requests of this thread get their own replies while the poll thread sends its own
                Assert.All(Enumerable.Range(0, 300).Select(_ => client.GetInt32Value(5)), v => Assert.Equal(42, v));
                client.PausePolling();
                // After pausing, the test waits 100 ms. SendSignal("DONE") then writes register 2,
                // and the bridge shows 4 at once.
                System.Threading.Thread.Sleep(100);
                client.SendSignal("DONE");
                Assert.Equal(4, bridge.IntReg[2]);
                client.ResumePolling();
                // After polling resumes, a third event, OUT DONE, arrives for the output the
                // signal changed.
                StandIn.WaitFor(() => { lock (events) return events.Count >= 3; });
                client.StopPolling();
                Assert.Equal(new[] { "IN START", "OUT __NOPIN__", "OUT DONE" }, events);
                Assert.Equal(new[] { 800.0, 900, 30 }, new[] { pose.X, pose.Z, pose.AuxAxis9 });

                client.Disconnect();
                // Disconnect also ends the bridge's session.
                Assert.False(session.Connected);

                // The settings were stored: a new client with the same name reads them back.
                var again = (FanucRobotClient.MySetting)new FanucRobotClient("RoboticsTests\\Fanuc").Setting;
                // A fresh client with the same name reads back the port and all four data-table
                // entries.
                Assert.Equal(bridge.Port, (int)again.ServicePort);
                Assert.Equal(4, ((List<DataEntry>)again.DataTable).Count);
            }
        }
    }
}
