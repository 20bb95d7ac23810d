using System;
using System.Collections.Generic;
using System.Globalization;
using MitaBex.HW;
using MitaBex.Net;
using MitaBex.Robotics;
using MitaBex.Robotics.Yaskawa;
using RobotStandIns;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class YaskawaTests
    {
        /// <summary>
        /// Both tests call this only after robot.Start(), so Port and UdpPort are read from a
        /// started robot; reading and writing use the same protocol.
        /// </summary>
        static YaskawaRobotClient Client(YaskawaStandIn robot, ProtocolType protocol)
        {
            var client = new YaskawaRobotClient("RoboticsTests\\Yaskawa");
            var s = (YaskawaRobotClient.MySetting)client.Setting;
            s.IP.Value = "127.0.0.1";
            s.TCPPort.Value = robot.Port;
            s.UDPRemotePort.Value = robot.UdpPort;
            s.Protocol.Value = protocol;
            s.WriteProtocol.Value = protocol;
            s.Coordinate.Value = RobotCoordinate.Base;
            return client;
        }

        [Theory]
        [InlineData(ProtocolType.TCP, "")]
        [InlineData(ProtocolType.UDP, "")]
        // Numbers go to and come from the controller with a decimal point under any culture.
        [InlineData(ProtocolType.TCP, "de-DE")]
        public void PoseStatusVariablesAndIO(ProtocolType protocol, string culture)
        {
            // The culture is saved outside the try and restored in finally, so a de-DE run cannot
            // leave a comma decimal separator on this thread for later tests.
            var old = CultureInfo.CurrentCulture;
            using (var robot = new YaskawaStandIn(0, 0))
            try
            {
                CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo(culture);
                robot.Start();
                // Fractional values such as -20.5 and 300.25 must come back unchanged, which
                // checks the decimal separator in the de-DE case.
                robot.Pose = new[] { 500, -20.5, 300.25, 180, -10, 45.5 };
                robot.Form = 4;
                var client = Client(robot, protocol);
                Assert.True(client.Connect());

                var status = (YaskawaStatus)client.GetStatus();
                Assert.True(status.CommandRemote && status.Play && status.ServorON && !status.Running);

                var pose = client.GetCurrentPose();
                Assert.Equal(new[] { 500, -20.5, 300.25, 180, -10, 45.5 }, new[] { pose.X, pose.Y, pose.Z, pose.Rx, pose.Ry, pose.Rz });

                // All four writes go to different indices before any read, and 200 is above 127,
                // so it reads back as 200 only if the byte is unsigned.
                client.SetByteValue(5, 200);
                client.SetInt16Value(6, -1234);
                client.SetInt32Value(7, 123456);
                client.SetRealValue(8, 2.5);
                Assert.Equal(200, client.GetByteValue(5));
                Assert.Equal(-1234, client.GetInt16Value(6));
                Assert.Equal(123456, client.GetInt32Value(7));
                Assert.Equal(2.5, client.GetRealValue(8));

                // A user-frame pose goes out as user frame 3, a base-frame pose as base.
                var shift = new RobotPoseEx(new RobotPose(10, 20, 30, 1, 2, 3), coord: RobotCoordinate.U3, toolNumber: 2);
                // Only the UDP run checks a user-frame write against the robot's stored Type, User
                // and Tool.
                if (protocol == ProtocolType.UDP)
                {
                    client.SetPoseValue(9, shift);
                    Assert.Equal(new[] { 0x13, 3, 2 }, new[] { robot.P[9].Type, robot.P[9].User, robot.P[9].Tool });
                    // Read back, it is labelled with the frame it was stored in.
                    Assert.Equal(RobotCoordinate.U3, client.GetPoseValue(9).Coordinate);
                }
                // Reusing the object keeps X..Rz and tool number 2, so only the frame differs and
                // the stored type is expected to be 0x10.
                shift.Coordinate = RobotCoordinate.Base;
                client.SetPoseValue(10, shift);
                Assert.Equal(0x10, robot.P[10].Type);
                var back = client.GetPoseValue(10);
                Assert.Equal(new[] { 10.0, 20, 30, 1, 2, 3 }, new[] { back.X, back.Y, back.Z, back.Rx, back.Ry, back.Rz });
                Assert.Equal(RobotCoordinate.Base, back.Coordinate);
                Assert.Equal(2, back.ToolNumber);

                client.WriteIO(2701, 0x81, 0x02);
                Assert.Equal(new byte[] { 0x81, 0x02 }, client.ReadIO(2701, 2));

                // Moves are checked only over TCP; under UDP MoveL must throw, and Assert.Throws
                // accepts exactly Exception, not a subclass.
                if (protocol == ProtocolType.TCP)
                {
                    var target = new RobotPoseEx(new RobotPose(400, 10, 200, 170, 5, -30), 1.5, 0, 0, RobotCoordinate.U2, 1, new RobotConfiguration(4));
                    client.MoveL(target);
                    Assert.StartsWith("MOVL 0,100,3,400.000,", robot.LastMove);
                    Assert.Equal(new[] { 400, 10, 200, 170, 5, -30.0 }, robot.Pose);
                    Assert.Equal(1.5, robot.Ext[0]);
                    // Changing target in place means MOVJ sends the same target with X now 450.
                    target.Pose.X = 450;
                    client.MoveJ(target);
                    Assert.StartsWith("MOVJ 10,3,450.000,", robot.LastMove);
                    client.WaitRobotMove();
                    Assert.Equal(450, client.GetCurrentPose().X);
                }
                else
                    Assert.Throws<Exception>(() => client.MoveL(new RobotPoseEx()));
                client.Disconnect();
            }
            finally
            {
                CultureInfo.CurrentCulture = old;
            }
        }

        [Fact]
        public void InputScannerRaisesStatusPoseAndSignals()
        {
            using (var robot = new YaskawaStandIn(0, 0))
            {
                robot.Start();
                robot.Pose = new[] { 1.0, 2, 3, 4, 5, 6 };
                robot.B[10] = 3;
                robot.B[11] = 9;
                var client = Client(robot, ProtocolType.TCP);
                Assert.True(client.Connect());

                var pins = new PinMap();
                // The map holds only input 3 and output 4; B[11] starts at 9, which matches no
                // pin, and later becomes 4.
                pins.AddRange(new PinInfo(PinFunc.Input, 3, "START", ""), new PinInfo(PinFunc.Output, 4, "DONE", ""));
                var scanner = new YaskawaRobotInputScanner { Robot = client, Pins = pins };
                scanner.PollInterval.Set(20);
                var seen = new List<string>();
                YaskawaStatus status = null;
                RobotPoseEx pose = null;
                scanner.StatusReadEvent += s => status = s;
                scanner.CurrentPoseReadEvent += p => pose = p;
                // seen is locked in each handler and in every WaitFor condition, so additions and
                // counts never interleave.
                scanner.InputSignalReceivedEvent += p => { lock (seen) seen.Add("IN " + p.Name); };
                scanner.OutputSignalChangedEvent += p => { lock (seen) seen.Add("OUT " + p.Name); };
                scanner.Start();
                // Waiting for two events before changing B[11] means the third event can only come
                // from that change.
                StandIn.WaitFor(() => { lock (seen) return seen.Count >= 2; });
                lock (robot) robot.B[11] = 4;
                StandIn.WaitFor(() => { lock (seen) return seen.Count >= 3; });
                // Stopping before the asserts keeps further events from being appended while seen
                // is compared.
                scanner.Stop();

                // The comparison covers exact order and count, so a repeated event would fail it.
                Assert.Equal(new[] { "IN START", "OUT __NOPIN__", "OUT DONE" }, seen);
                Assert.True(status.CommandRemote);
                Assert.Equal(6, pose.Rz);
                client.Disconnect();
            }
        }
    }
}
