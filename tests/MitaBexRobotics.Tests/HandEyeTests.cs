using System.Linq;
using System.Windows.Forms;
using MitaBex.Math;
using MitaBex.MV;
using MitaBex.Robotics;
using Xunit;

namespace MitaBexRobotics.Tests
{
    public class HandEyeTests
    {
        [Fact]
        public void ConfiguredFrameIsStoredAndTakesScanToBase()
        {
            var handeye = new HandEyeSystem("RoboticsTests\\HandEye");
            // OK stores the edit; Cancel closes the window (shown modeless, as the main window shows it) and keeps it.
            foreach (var (button, z) in new[] { ("OK", 100), ("Cancel", 200) })
                using (var dlg = new HandEyeSystemConfigurator(handeye, false, true))
                {
                    dlg.Show();
                    var edit = (HandEyeSystem)dlg.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                    edit.HandEye = new RobotPose(0, 0, z, 0, 0, 90);
                    dlg.Controls.OfType<Panel>().Single().Controls.OfType<Button>().Single(b => b.Text == button).PerformClick();
                    Assert.False(dlg.Visible);
                }
            var loaded = new HandEyeSystem("RoboticsTests\\HandEye");
            loaded.Init();
            Assert.Equal(new[] { 0, 0, 100, 0, 0, 90.0 }, new[] { loaded.HandEye.X, loaded.HandEye.Y, loaded.HandEye.Z, loaded.HandEye.Rx, loaded.HandEye.Ry, loaded.HandEye.Rz });

            // A point 10 mm in front of the scanner (x = 1 in its frame), the tool at (500, 0, 0).
            var scan = new Pointcloud(new[] { new Point3f(1, 0, 10) });
            var p = loaded.EyeToBase(scan, MitaBex.Math.Utils.Trans4(500, 0, 0)).VertexMat.GetPoint3fPixelAccessor()[0];
            Assert.Equal(new[] { 500f, 1, 110 }, new[] { (float)System.Math.Round(p.X, 4), (float)System.Math.Round(p.Y, 4), (float)System.Math.Round(p.Z, 4) });
            Assert.Equal(1, scan.VertexMat.GetPoint3fPixelAccessor()[0].X);
        }
    }
}
