using MitaBex.Math;

namespace MitaBex.MV
{
    /// <summary>
    /// The calibration a structured-light scanner decodes its scans with: the camera model and
    /// the projector model (a projector is a camera in reverse). A scan carries it (see
    /// GObject.ScannerDecoder), so that image positions of the scan can be turned into 3D.
    /// Json: {"Camera":{..},"Projector":{..}} (CameraModel's form).
    /// </summary>
    public class SL3DDecoder : IJsonSerializable
    {
        public CameraModel Camera { get; set; } = new CameraModel();

        public CameraModel Projector { get; set; } = new CameraModel();

        public bool IsCalibrated => Camera.IsCalibrated && Projector.IsCalibrated;

        /// <summary>Where the camera ray of the image point meets the plane (camera frame).</summary>
        public Point3f ProjectToPlane(Plane3f plane, Point2f imagePoint) => Camera.Triangulate(imagePoint, plane);

        public void Read(Json node)
        {
            if (node == null || !node.IsObject) return;
            Camera.Read(node["Camera"]);
            Projector.Read(node["Projector"]);
        }

        public void Write(Json node)
        {
            Camera.Write(node["Camera"]);
            Projector.Write(node["Projector"]);
        }
    }
}
