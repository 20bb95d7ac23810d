using System;
using VisionSdk;
using Image = MitaBex.MV.Image;

namespace MitaBex.HW
{
    /// <summary>A webcam opened by its index, through VisionSdk's webcam.</summary>
    public class VideoCapture
    {
        SdkWebcam _dev;

        public bool IsConnected => _dev != null;

        public bool Open(int index)
        {
            _dev = SdkWebcam.Open(index);
            if (_dev == null) Logger.Error($"No webcam #{index}.");
            return _dev != null;
        }

        /// <summary>Fills img with the next frame (BGR24).</summary>
        public void Capture(Image img)
        {
            if (_dev == null) throw new Exception("Webcam not open.");
            CameraDevice.FrameImage(_dev.Capture()).CopyTo(img);
        }
    }
}
