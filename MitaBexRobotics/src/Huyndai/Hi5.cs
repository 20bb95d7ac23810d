/*
 * Exchanges text with a controller over a serial port. Hi5DataListener polls the port on a timer,
 * buffers what arrives and splits it into lines. It raises PoseReceivedEvent for each line that
 * Utils.ParsePose accepts, and keeps an unparsed last line for the next tick. Hi5 sends command
 * codes and values as text, each ended by a zero byte. Its Read methods drop pending input, send a
 * code, read one reply line, send the index and return the next line. Both classes need Port set
 * first.
 */
using System;
using System.Timers;
using System.Text;
using System.IO.Ports;
using System.Globalization;

namespace MitaBex.Robotics.Huyndai
{
    public class Hi5PoseReceivedEventArgs : RobotPoseEventArgs
    {
        public Hi5PoseReceivedEventArgs() { }
    }

    public class Hi5DataListener
    {
        const string DataRegex = "[+-]*[0-9]+.[0-9]+";

        public event RobotEventHandler PoseReceivedEvent;

        public SerialPort Port { get; set; }

        public double Interval {
            get
            {
                return this.tmr.Interval;
            }
            set
            {
                this.tmr.Interval = value;
            }
        }

        /// <summary>
        /// Elapsed calls onTimer every Interval ms (100 by default), from Start until Stop.
        /// </summary>
        private Timer tmr = new Timer();
        /// <summary>
        /// Keeps text across ticks, so a line split between two reads is completed on a later tick.
        /// </summary>
        StringBuilder sb = new StringBuilder();
        public Hi5DataListener()
        {
            tmr.Interval = 100;
            tmr.Elapsed += onTimer;
        }
        
        public void Start()
        {
            tmr.Start();
        }
        public void Stop()
        {
            tmr.Stop();
        }
        /// <summary>
        /// Throws when Port is null; otherwise drops the bytes waiting in the port and leaves the
        /// text already in sb alone.
        /// </summary>
        public void Flush()
        {
            _assertPort();
            Port.ReadExisting();
        }
        private void onTimer(object sender, EventArgs e)
        {
            _assertPort();
            sb.Append(Port.ReadExisting());
            Dispatch();
        }

        private void Dispatch()
        {
            // The text after the last '\n' becomes the last segment, so "(1,2,3,4,5,6)R\n(7,8"
            // splits into the full pose line and the fragment "(7,8".
            var s = sb.ToString().Split('\n');
            bool ok = true;
            for (int i = 0; i < s.Length; i++)
            {
                // ParsePose resets ok itself, so each segment is judged alone and a bad line in
                // the middle is skipped.
                var pose = Utils.ParsePose(s[i], ref ok);
                if (ok)
                {
                    Hi5PoseReceivedEventArgs args = new Hi5PoseReceivedEventArgs();
                    args.RawData = s[i];
                    args.Pose = pose;
                    PoseReceivedEvent?.Invoke(args);
                }
            }
            sb.Clear();

            // Here ok reflects only the last segment. When that segment failed, it is treated as
            // unfinished and kept, so "(7,8" waits for the rest of its line. The empty segment
            // after a trailing newline also fails, and appending it leaves sb empty.
            if (!ok)
                sb.Append(s[s.Length-1]);
        }

        private void _assertPort()
        {
            if (Port == null)
                throw new Exception("Hi5DataListener port is null");
        }
    }

    public class Hi5
    {
        public SerialPort Port { get; set; }

        private void WriteByte(byte b)
        {
            Port.Write(new byte[] { b }, 0, 1);            
        }
        public void WriteString(string txt)
        {
            Port.Write(txt);
            this.WriteByte(0);
        }

        public void WriteValue(int v)
        {
            WriteString(v.ToString());
        }

        public void WriteValue(float v)
        {
            // Writes three decimals with '.' in any culture, so 2.5f gives "2.500".
            WriteString(v.ToString("0.000", CultureInfo.InvariantCulture));
        }
                
        /// <summary>
        /// Sends code 1, then the MakePoseString text with type 'R', such as
        /// "(10.000,0.000,5.000,0.000,0.000,90.000,&amp;H0000)R".
        /// </summary>
        public void WritePoseR(float X, float Y, float Z, float rx, float ry, float rz)
        {
            WriteValue(1);//pose
            string p = Utils.MakePoseString(X, Y, Z, rx, ry, rz, 'R');
            WriteString(p);            
        }

        public void WritePoseA(float q1, float q2, float q3, float q4, float q5, float q6)
        {
            WriteValue(1);//pose
            string p = Utils.MakePoseString(q1, q2, q3, q4, q5, q6, 'A');
            WriteString(p);            
        }

        public void ExitProgram()
        {
            WriteValue(3);
        }

        public void MoveRobot()
        {
            WriteValue(2);
        }
        
        public void WriteVik(int idx, int value)
        {
            this.WriteValue(5);
            this.WriteValue(idx);
            this.WriteValue(value);
        }
        /// <summary>
        /// Stale input is dropped first, so both ReadLine calls see replies to this request; the
        /// first reply is read before the index is sent. ReadLine blocks until a newline arrives or
        /// the port's ReadTimeout passes, and Int32.Parse throws on a non-numeric reply.
        /// </summary>
        public int ReadVik(int idx)
        {
            Port.ReadExisting();
            WriteValue(4);
            var x = Port.ReadLine();
            this.WriteValue(idx);
            var y = Port.ReadLine();
            return Int32.Parse(y);
        }
        public void WriteVfk(int idx, float value)
        {
            this.WriteValue(7);
            this.WriteValue(idx);
            this.WriteValue(value);
        }
        /// <summary>
        /// Reads the float register V![idx].
        /// </summary>
        public float ReadVfk(int idx)
        {
            Port.ReadExisting();
            WriteValue(6);
            Port.ReadLine();
            this.WriteValue(idx);
            var y = Port.ReadLine();
            return float.Parse(y, CultureInfo.InvariantCulture);
        }
        public void WritePk(int idx, string pose)
        {
            this.WriteValue(9);
            this.WriteValue(idx);
            this.WriteString(pose);
        }
        /// <summary>
        /// Same exchange as ReadVik but with code 8; the reply line is returned unparsed.
        /// </summary>
        public string ReadPk(int idx)
        {
            Port.ReadExisting();
            WriteValue(8);
            Port.ReadLine();
            this.WriteValue(idx);
            return Port.ReadLine();
        }

        public void WriteLPk(int idx, string pose)
        {
            this.WriteValue(11);
            this.WriteValue(idx);
            this.WriteString(pose);
        }
        public string ReadLPk(int idx)
        {
            Port.ReadExisting();
            WriteValue(10);
            Port.ReadLine();
            this.WriteValue(idx);
            return Port.ReadLine();
        }

        public void WriteRk(int idx, string pose)
        {
            this.WriteValue(13);
            this.WriteValue(idx);
            this.WriteString(pose);
        }
        public string ReadRk(int idx)
        {
            Port.ReadExisting();
            WriteValue(12);
            Port.ReadLine();
            this.WriteValue(idx);
            return Port.ReadLine();
        }

        public void WriteLRk(int idx, string pose)
        {
            this.WriteValue(15);
            this.WriteValue(idx);
            this.WriteString(pose);
        }
        public string ReadLRk(int idx)
        {
            Port.ReadExisting();
            WriteValue(14);
            Port.ReadLine();
            this.WriteValue(idx);
            return Port.ReadLine();
        }

        /// <summary>
        /// Code 16 takes no index: the first reply line is dropped and the second is returned.
        /// </summary>
        public string ReadCrrPose()
        {
            Port.ReadExisting();
            WriteValue(16);
            Port.ReadLine();
            return Port.ReadLine();
        }
    }
}
