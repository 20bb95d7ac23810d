/*
 * Defines the common shape of a robot controller: derived classes supply connection, motion,
 * variable and I/O access, and this base adds shared helpers on top. The async motion helpers run
 * a move and then WaitRobotMove on a worker thread, so a caller can await the end of the motion.
 * Only derived classes can set IsConnected and Name. AssertRobotConnected turns a false
 * IsConnected into RobotNotConnectedException, and Dispose simply calls Disconnect.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Net.Sockets;
using System.Windows.Forms;
using MitaBex.Math;
using MitaBex.HW;
using MitaBex.Settings;

namespace MitaBex.Robotics
{
    public abstract class RobotControllerBase : IRobotController, IDisposable
    {
        public class RobotNotConnectedException : Exception
        {
            public override string Message
            {
                get
                {
                    return "Robot not connected!";
                }
            }
        }

        public SettingObject Setting { get; protected set; }
        public abstract event RobotConnectedEventhandler RobotConnectedEvent;
        public abstract event RobotDisconnectedEventHandler RobotDisconnectedEvent;
        public abstract RobotPoseEx GetCurrentPose();
        public abstract string Send(string cmd, string args);
        /// <summary>
        /// Joins the array into one argument string and forwards it to the abstract Send. For
        /// example, cmd "X" with args ["1","2","3"] sends "1,2,3", or "1;2;3" with delim ';'.
        /// </summary>
        public string Send(string cmd, string[] args, char delim = ',')
        {
            return Send(cmd, string.Join(delim.ToString(), args));
        }
        public abstract void MoveL(RobotPoseEx pose);
        public abstract void MoveJ(RobotPoseEx pose);
        /// <summary>
        /// Any exception from MoveL or WaitRobotMove is caught after the await and only its message
        /// is logged, so the returned task completes normally even when the move failed.
        /// </summary>
        public async Task AsyncMoveL(RobotPoseEx pose)
        {
            try
            {
                await Task.Run(() =>
                {
                    this.MoveL(pose);
                    this.WaitRobotMove();
                });
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        /// <summary>
        /// Works the same way as AsyncMoveL, but issues a joint move instead.
        /// </summary>
        public async Task AsyncMoveJ(RobotPoseEx pose)
        {
            try
            {
                await Task.Run(() =>
                {
                    this.MoveJ(pose);
                    this.WaitRobotMove();
                });
            }
            catch (Exception e)
            {
                Logger.Error(e.Message);
            }
        }

        public bool IsConnected { get; protected set; }

        public string Name { get; protected set; }

        public abstract void WaitRobotMove();
        
        public abstract void SetByteValue(int var_num, byte value);
        public abstract void SetInt16Value(int var_num, short value);
        public abstract void SetInt32Value(int var_num, int value);
        public abstract void SetRealValue(int var_num, double value);
        public abstract void SetPoseValue(int var_num, RobotPoseEx pose);
        public abstract byte GetByteValue(int var_num);
        public abstract short GetInt16Value(int var_num);
        public abstract int GetInt32Value(int var_num);
        public abstract double GetRealValue(int var_num);
        public abstract RobotPoseEx GetPoseValue(int var_num);
        public abstract byte[] ReadIO(int io_number, int byte_count);
        public abstract void WriteIO(int io_number, params byte[] data);
        public abstract RobotStatus GetStatus();
        public abstract bool Connect();
        public abstract RobotPoseEx GetShiftValue(int var_num);
        public abstract void SetShiftValue(int var_num, RobotPoseEx shift_pose);
        protected object locker = new object();
        
        /// <summary>
        /// Throws whenever IsConnected is false, and the exception's message is always "Robot not
        /// connected!".
        /// </summary>
        protected void AssertRobotConnected()
        {
            if (!IsConnected)
                throw new RobotNotConnectedException();
        }
        

        public abstract void Disconnect();

        /// <summary>
        /// Disposing the controller, for example at the end of a using block, disconnects the
        /// robot.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }
    }
}
