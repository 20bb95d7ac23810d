/*
 * Drives the camera test and camera calibration windows, with board images placed under a fresh
 * device root. Handlers run by name through Ui helpers, and dialogs they open are answered by
 * timers armed beforehand. The first test connects, turns on overlays, waits for frames, then
 * edits, exports and reconnects to check that settings stay with the camera. The second shows six
 * board poses, takes one sample per view and calibrates, checking focal length and centre against
 * DeviceScenes' F = 800 and CY = 240. It saves the model, then calibrates again in a new window
 * from the images saved beside it.
 */
using System.Drawing;
using Image = MitaBex.MV.Image;
using System.IO;
using System.Windows.Forms;
using Abeo.Controls;
using MitaBex;
using MitaBex.App;
using MitaBex.App.Tools;
using MitaBex.Controls;
using MitaBex.Dialogs;
using MitaBex.HW;
using MitaBex.MV;
using Xunit;

namespace MitaBexApp.Tests
{
    public class CameraToolsTests
    {
        /// <summary>A camera CAM1 under a new device root that sees the board at a slant.</summary>
        static string CameraWithBoard()
        {
            var root = DeviceScenes.NewRoot();
            // ViewOfBoard is given the same 9 x 7 grid, 10 mm pitch and 8 px per mm.
            var board = new CalibPatternDetector { DimX = 9, DimY = 7, Pitch = 10 }.DrawPattern(8, 10);
            // Tilted by (10, -15, 5) degrees, 5 mm to the side and 300 mm in front of the camera.
            DeviceScenes.ViewOfBoard(board, 9, 7, 10, 8, DeviceScenes.Pose(10, -15, 5, 5, 0, 300))
                .Save(Path.Combine(DeviceScenes.Folder(root, "cameras", "CAM1"), "scene0.png"));
            return root;
        }

        /// <summary>
        /// The answer is armed before the click because the click opens a modal dialog and does not
        /// return until it closes. The timer fires inside that dialog's loop.
        /// </summary>
        static void ConnectCamera(object form, string handler)
        {
            DeviceScenes.Answer<FormCameraConnect>(d => Ui.Click(d, "btConnect_Click"));
            Ui.Click(form, handler);
        }

        [Fact]
        public void CameraTestShowsFramesWithFocusAndCentreAndKeepsItsSettings()
        {
            CameraWithBoard();
            var dir = Ui.TempDir();
            using (var form = new FormCameraTest())
            {
                form.Show();
                ConnectCamera(form, "roundButton1_Click");
                var cam = Ui.Get<CameraDevice>(form, "_cam");
                Assert.True(cam.IsConnected);
                foreach (var name in new[] { "ckb_ShowFocus", "ckb_DrawCenter" })
                {
                    var ckb = Ui.Get<FlatCheckBox>(form, name);
                    ckb.Checked = true;
                    // Setting Checked alone is not relied on, so the handler is invoked by name as
                    // well.
                    Ui.Call(form, name + "_CheckedChangedEvent", ckb, true);
                }
                var iv = Ui.Get<FastImageView>(form, "iv");
                Bitmap shown() => Ui.Get<Bitmap>(iv, "_bmp");
                // Frames arrive asynchronously, so the UI loop is pumped until a focus value and a
                // bitmap exist.
                Assert.True(DeviceScenes.Pump(() => Ui.Get<double>(form, "_focus") > 0 && shown() != null));
                // The view's own lock is held so its bitmap is not replaced while a pixel is read.
                // Pixel (320, 240) is the image centre.
                Assert.True(DeviceScenes.Pump(() => { lock (Ui.Get<object>(iv, "_lock")) return shown().GetPixel(320, 240).ToArgb() == Color.Lime.ToArgb(); }));
                lock (Ui.Get<object>(iv, "_lock")) Assert.Equal(Color.Magenta.ToArgb(), shown().GetPixel(213, 200).ToArgb());

                // settings: edited in the dialog, kept per camera, read back on the next connect, exported
                cam.ExposureTime = 1234;
                // Armed before roundButton2 opens the property dialog, so OK is pressed on it.
                DeviceScenes.Answer<FormObjectProperty>(d => Ui.Click(d, "button1_Click"));
                Ui.Click(form, "roundButton2_Click");
                var file = Path.Combine(dir, "camera.json");
                // WithFile supplies the path the export writes to.
                Ui.WithFile(file, () => Ui.Click(form, "roundButton4_Click"));
                Assert.Equal(1234, (int)Json.ReadFromFile(file)["ExposureTime"]);
                // Reconnecting creates a new device, so the asserted 1234 must come from the
                // settings stored for this camera.
                ConnectCamera(form, "roundButton1_Click");
                Assert.NotSame(cam, Ui.Get<CameraDevice>(form, "_cam"));
                Assert.Equal(1234, Ui.Get<CameraDevice>(form, "_cam").ExposureTime);
                form.Close();
            }
        }

        [Fact]
        public void CameraCalibTakesBoardSamplesCalibratesAndSavesTheModelToLoadBack()
        {
            var root = DeviceScenes.NewRoot();
            var cams = DeviceScenes.Folder(root, "cameras", "CAM2");
            // Drawn with the layout ViewOfBoard expects: 9 x 7, pitch 10, 8 px per mm.
            var board = new FormCreateCalibBoard().DrawBoard(9, 7, 10, 8);
            double[][] turns = { new double[] { 0, 0, 0 }, new double[] { 25, 0, 10 }, new double[] { -25, 5, -5 }, new double[] { 0, 25, 30 }, new double[] { 5, -25, -20 }, new double[] { 20, 20, 0 } };
            var views = new Image[turns.Length];
            for (int i = 0; i < turns.Length; i++)
            {
                var r = turns[i];
                // The offset follows the turn, e.g. (25, 0, 10) gives x = 5, y = -7.5, at 260 mm.
                views[i] = DeviceScenes.ViewOfBoard(board, 9, 7, 10, 8, DeviceScenes.Pose(r[0], r[1], r[2], r[2] * 0.5, -r[0] * 0.3, 260));
                views[i].Save(Path.Combine(cams, $"view{i}.png"));
            }
            var dir = Ui.TempDir();
            using (var form = new FormCameraCalib())
            {
                form.Show();
                // Sets the pitch to the board's 10 mm while the detector settings dialog is open,
                // then confirms it.
                DeviceScenes.Answer<FormObjectProperty>(d => { Ui.Get<CalibPatternDetector>(form, "_detector").Pitch = 10; Ui.Click(d, "button1_Click"); });
                Ui.Click(form, "btDetectorSetting_Click");
                ConnectCamera(form, "btConnect_Click");
                var list = Ui.Get<Abeo.Controls.Common.ObjectListBox>(form, "objlist");
                for (int i = 0; i < views.Length; i++)
                {
                    // Switches the camera to view i. The loop then waits until the current sample
                    // shows exactly that view, so each add takes the right frame.
                    VisionSdk.SdkCamera.SetScene("CAM2", i);
                    object sample() => Ui.Get<object>(form, "_crrSample");
                    // The sample's type is not referenced here, so RawImg is read by reflection.
                    Image raw() => (Image)sample()?.GetType().GetProperty("RawImg").GetValue(sample());
                    Assert.True(DeviceScenes.Pump(() => DeviceScenes.SameImage(raw(), views[i])), "view " + i);
                    DeviceScenes.AddItem(list);
                }
                Assert.Equal(6, list.Count);
                Ui.Click(form, "btCalib_Click");
                var model = Ui.Get<CameraModel>(form, "_camModel");
                Assert.True(model.IsCalibrated);
                // The focal length must come out within 5 px of F = 800, and the centre row within
                // 4 px of CY = 240.
                Assert.InRange(model.CameraMatrix[0, 0], 795, 805);
                Assert.InRange(model.CameraMatrix[1, 2], 236, 244);

                var file = Path.Combine(dir, "camera_model.json");
                Ui.WithFile(file, () => Ui.Click(form, "roundButton1_Click"));
                // The saved model, read back through its public instance members, must hold the
                // same focal length to six decimals.
                Assert.Equal(model.CameraMatrix[0, 0], JsonUtils.ReadFromFile_<CameraModel>(file, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public).CameraMatrix[0, 0], 6);
                form.Close();
            }
            using (var form = new FormCameraCalib())
            {
                form.Show();
                // Makes the folder dialog open on the calib_imgs folder saved beside the model and
                // confirms it.
                DeviceScenes.AnswerFolderDialog("Open camera calib images", Path.Combine(dir, "calib_imgs"));
                Ui.Click(form, "roundButton2_Click");
                var list = Ui.Get<Abeo.Controls.Common.ObjectListBox>(form, "objlist");
                // Loading may finish after the click returns, so the list is polled for all six
                // samples.
                Assert.True(DeviceScenes.Pump(() => list.Count == 6));
                Ui.Click(form, "btCalib_Click");
                // Calibrating from the reloaded images must give a focal length in the same range.
                Assert.InRange(Ui.Get<CameraModel>(form, "_camModel").CameraMatrix[0, 0], 795, 805);
            }
        }
    }
}
