using System.Windows.Forms;

namespace MitaBex.Robotics
{
    /// <summary>
    /// Asks how the robot calibration poses are generated: the angle step and the number of
    /// steps to each side of the current pose.
    /// </summary>
    public partial class Form_GenRobotCalib_Setting : Form
    {
        public Form_GenRobotCalib_Setting()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rotation between two generated poses [deg].
        /// </summary>
        public double AngleStep => (double)nud_AngleStep.Value;

        /// <summary>
        /// Poses generated to each side of the current pose, per axis.
        /// </summary>
        public int NumStep => (int)nud_NumStep.Value;
    }
}
