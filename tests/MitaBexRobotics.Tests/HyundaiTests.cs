/*
 * Checks two Hyundai robot paths. HyundaiRobotClient talks TCP with a peer on a local port, and
 * Hi5 talks over a serial line on a pseudo-terminal pair. The client reads a command line from the
 * peer, answers "OK" and sends three poses, which the peer parses into user frame 6. Hi5 writes
 * and reads poses, pose registers and integer and float variables.
 */
using System.IO.Ports;
using MitaBex.Robotics;
using MitaBex.Robotics.Huyndai;
using MitaBex.Robotics.Hyundai;
using RobotStandIns;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class HyundaiTests
    {
        [Fact]
        public void ClientReadsRobotCommandAndAnswersWithUserFrame()
        {
            // Port 0 is passed and the port actually used is read back from robot.Port.
            using (var robot = new HyundaiPeerStandIn(0))
            {
                robot.Start();
                var client = new HyundaiRobotClient();
                // IP and port are set through the client's setting object before Connect.
                var s = (HuyndaiRobotClient.MySetting)client.Setting;
                s.IP.Value = "127.0.0.1";
                s.Port.Value = robot.Port;
                Assert.True(client.Connect());
                // The peer must have accepted the connection before it sends the command.
                StandIn.WaitFor(() => robot.Connected);

                robot.SendCommand("SCAN1");
                Assert.Equal("SCAN1", client.ReadLine());
                client.Send("OK");
                var org = new RobotPose(100, 200, 300, 0, 0, 90);
                client.Send(Utils.GetPoseString(org, 6));
                client.Send(Utils.GetPoseString(new RobotPose(200, 200, 300, 0, 0, 90), 6));
                client.Send(Utils.GetPoseString(new RobotPose(100, 300, 300, 0, 0, 90), 6));

                Assert.Equal("OK", robot.NextReceived());
                // A pose goes out with three decimals, the "&H0000" field and the user frame
                // suffix "U6".
                Assert.Equal("(100.000,200.000,300.000,0.000,0.000,90.000, &H0000)U6", robot.NextReceived());
                robot.NextReceived();
                robot.NextReceived();
                // The third pose sent is stored as entry 2 of user frame 6.
                Assert.Equal(new[] { 100, 300, 300, 0, 0, 90.0 }, robot.UserFrames[6][2]);
                client.Disconnect();
            }
        }

        [Fact]
        public void Hi5ReadsAndWritesPosesOnSerialLine()
        {
            using (var pty = new PtyPair())
            using (var robot = new Hi5SerialStandIn(pty.Device2))
            using (var port = new SerialPort(pty.Device1, 9600) { ReadTimeout = 5000, WriteTimeout = 5000 })
            {
                robot.Start();
                port.Open();   // on a pty under tests/run.sh, which preloads stubs/PtySerial into Mono
                var hi5 = new Hi5 { Port = port };

                // After the move, ReadCrrPose returns the written pose in the "R" form with three
                // decimals.
                hi5.WritePoseR(500, -20.5f, 300, 0, 90, 180);
                hi5.MoveRobot();
                Assert.Equal("(500.000,-20.500,300.000,0.000,90.000,180.000,&H0000)R", hi5.ReadCrrPose());

                // Pose register 3 reads back the exact string written to it, and the integer and
                // float variables round-trip below.
                hi5.WritePk(3, "(1.000,2.000,3.000,4.000,5.000,6.000,&H0000)U2");
                Assert.Equal("(1.000,2.000,3.000,4.000,5.000,6.000,&H0000)U2", hi5.ReadPk(3));
                hi5.WriteVik(1, 42);
                hi5.WriteVfk(2, 1.5f);
                Assert.Equal(42, hi5.ReadVik(1));
                Assert.Equal(1.5f, hi5.ReadVfk(2));
            }
        }
    }
}
