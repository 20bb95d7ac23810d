// Stand-in for the robot link of FormRobotKinematic (TCP 44009): the client writes one command per write, with no
// terminator, and reads each reply in one read, dropping its first 4 bytes (here the reply's length as a
// little-endian int32). Commands:
//   GET                                     -> [x,y,z,rx,ry,rz,j0,j1,j2,j3,j4,j5]  (the pose in mm/deg, then the joints)
//   MOVEL [x,y,z,rx,ry,rz,j0,..,j5]         -> OK   (moves finish at once: pose and joints become the values sent)
//   MOVEJ [x,y,z,rx,ry,rz,j0,..,j5]         -> OK
// Anything else, or a move whose argument is not one bracketed list of 12 numbers, gets "ERROR <reason>".
using System;
using System.Globalization;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace RobotStandIns
{
    public class KinematicRobotStandIn : TcpStandIn
    {
        /// <summary>X, Y, Z, Rx, Ry, Rz, then joints 0 to 5.</summary>
        public double[] State = new double[12];
        public string LastMove = "";

        public KinematicRobotStandIn(int port = 44009) : base(port) { }

        protected override void Serve(NetworkStream ns)
        {
            var buffer = new byte[4096];
            int len;
            while ((len = ns.Read(buffer, 0, buffer.Length)) > 0)
            {
                string cmd = Encoding.ASCII.GetString(buffer, 0, len).Trim();
                Console.WriteLine("[> " + cmd);
                var reply = Encoding.ASCII.GetBytes(Command(cmd));
                var data = BitConverter.GetBytes(reply.Length).Concat(reply).ToArray();
                ns.Write(data, 0, data.Length);
            }
        }

        string Command(string cmd)
        {
            lock (Sync)
            {
                if (cmd == "GET")
                    return "[" + string.Join(",", State.Select(v => Fmt(v))) + "]";
                if (!cmd.StartsWith("MOVEL ") && !cmd.StartsWith("MOVEJ "))
                    return "ERROR unknown command";
                string arg = cmd.Substring(6).Trim();
                if (!arg.StartsWith("[") || !arg.EndsWith("]") || arg.IndexOf('[', 1) >= 0)
                    return "ERROR expected one list [x,y,z,rx,ry,rz,j0..j5]";
                var parts = arg.Substring(1, arg.Length - 2).Split(',');
                var values = new double[parts.Length];
                for (int i = 0; i < parts.Length; i++)
                    if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                        return "ERROR not a number: " + parts[i];
                if (values.Length != 12) return "ERROR expected 12 values, got " + values.Length;
                State = values;
                LastMove = cmd.Substring(0, 5);
                return "OK";
            }
        }
    }
}
