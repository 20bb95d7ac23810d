/*
 * Drives the camera layer against the folder that Devices creates. The tests expect a PNG drawn
 * under cameras/<serial> to appear as a camera of that serial and to be its sensor image. The
 * first test sets binning, ROI and a software trigger, applying each group with Invalidate before
 * acquisition starts. It then checks frame sizes and one worked pixel. The second runs
 * CameraCaptureThread and waits for three frames with rising ids.
 */
using MitaBex.HW;
using MitaBex.Math;
using MitaBex.MV;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace MitaBexHW.Tests
{
    public class CameraTests
    {
        [Fact]
        public void CameraConnectsAndCapturesWithRoiBinningAndTrigger()
        {
            using (var dev = new Devices())
            {
                // Pixel (x, y) = x + 4y on 40×30 peaks at 39 + 116 = 155, so Scene never clips it.
                dev.Scene(Path.Combine(dev.Dir("cameras", "CAM1"), "a.png"), 40, 30, (x, y) => x + 4 * y);
                var cam = new CameraDevice(CameraType.Basler);
                var info = cam.GetDevices();
                Assert.Equal("CAM1", info[0].Serial);
                Assert.True(cam.Connect(info[0]));

                // 2×2 binning halves the 40×30 sensor to 20×15, which is the size after ResetROI
                // below.
                cam.BinningHorizontal = cam.BinningVertical = 2;
                cam.BinningModeHorizontal = Camera_BinningMethodHorizontal.Average;
                cam.Invalidate();
                cam.ROI = new Rect2i(3, 2, 10, 5);
                cam.EnableTrigger = true;
                cam.TriggerSource = Camera_TriggerSource.Software;
                cam.Invalidate();
                cam.StartAcquisition();

                // No trigger, no frame.
                Assert.True(cam.Capture().IsEmpty);
                // A software trigger releases exactly the frame that the next Capture returns.
                cam.Trigger();
                var img = cam.Capture();
                Assert.Equal(new System.Drawing.Size(10, 5), img.Resolution);
                // ROI pixel (1, 1) is binned pixel (4, 3): sensor x 8..9 averaged, y 6..7 summed.
                var px = img.GetBytePixelAccessor();
                // The four sensor values 32, 33, 36 and 37 sum to 138. Halving it averages each
                // horizontal pair and keeps the vertical sum, giving 69.
                Assert.Equal((8 + 9 + 8 + 9 + 4 * (6 + 6 + 7 + 7)) / 2, px[1 * 10 + 1]);

                // Without the ROI the frame is the whole binned sensor, 20×15.
                cam.ResetROI();
                cam.Invalidate();
                cam.Trigger();
                Assert.Equal(new System.Drawing.Size(20, 15), cam.Capture().Resolution);
                cam.Disconnect();
            }
        }

        [Fact]
        public void CaptureThreadDeliversFrames()
        {
            using (var dev = new Devices())
            {
                dev.Scene(Path.Combine(dev.Dir("cameras", "CAM2"), "a.png"), 16, 8, (x, y) => 100);
                var cam = new CameraDevice(CameraType.Basler);
                Assert.True(cam.Connect(cam.GetDevices()[0]));
                cam.EnableTrigger = true;
                cam.TriggerSource = Camera_TriggerSource.Software;
                cam.Invalidate();

                var frames = new List<int>();
                var got = new ManualResetEventSlim();
                // The capture thread drives the camera at 20 frames per second.
                var cap = new CameraCaptureThread { CaptureFPS = 20 };
                cap.SetCameras(cam);
                cap.ImageReceived += (imgs, frame_id, t) =>
                {
                    // Empty frames and frames of any other width are skipped, so only full
                    // 16-pixel-wide images count. The event is set at exactly three.
                    if (imgs[0].IsEmpty || imgs[0].Width != 16) return;
                    lock (frames) frames.Add(frame_id);
                    if (frames.Count == 3) got.Set();
                };
                cap.Start();
                Assert.True(got.Wait(5000), "three frames");
                cap.Stop();
                // Stopping the thread must also stop the camera's grabbing.
                Assert.False(cam.IsGrabbing);
                Assert.True(frames[1] > frames[0] && frames[2] > frames[1]);
                cam.Disconnect();
            }
        }
    }
}
