using System.ComponentModel;
using MitaBex.Math;
using MitaBex.MV;

namespace MitaBex.Robotics
{
    /// <summary>
    /// A scanner (the eye) working with a robot (the hand): where the scanner's frame lies, so
    /// that what it measures can be put in the robot's base frame. With the scanner on the
    /// robot's hand, HandEye is the scanner frame in the tool frame and EyeToBase takes the robot
    /// pose; with a fixed scanner, HandEye is its frame in the base frame and the pose is null.
    /// Stored in the registry under Key: Init loads it, Save stores it.
    /// </summary>
    [JsonSerializable]
    public class HandEyeSystem
    {
        [JsonSkip]
        [Browsable(false)]
        public string Key { get; set; } = "HandEyeSystem";

        /// <summary>
        /// Scanner frame: X, Y, Z [mm], Rx, Ry, Rz [deg].
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public RobotPose HandEye { get; set; } = new RobotPose();

        public HandEyeSystem() { }

        public HandEyeSystem(string key)
        {
            Key = key;
        }

        /// <summary>
        /// Loads the stored hand-eye frame; nothing stored keeps the current one.
        /// </summary>
        public void Init()
        {
            var stored = JsonUtils.ReadRegistry<HandEyeSystem>(Key);
            if (stored?.HandEye != null)
                HandEye = stored.HandEye;
        }

        public void Save()
        {
            JsonUtils.WriteRegistry(Key, this);
        }

        /// <summary>
        /// A copy of the scanned cloud in the robot's base frame. robotPose is the tool pose when
        /// the scan was taken (scanner on the hand), or null (fixed scanner).
        /// </summary>
        public Pointcloud EyeToBase(Pointcloud cloud, Matrix44d robotPose)
        {
            if (cloud == null)
                return null;
            var result = (Pointcloud)cloud.Clone();
            var eye = robotPose == null ? HandEye.Matrix : robotPose * HandEye.Matrix;
            result.Matrix = eye * result.Matrix;
            result.ApplyTransform();
            return result;
        }
    }
}
