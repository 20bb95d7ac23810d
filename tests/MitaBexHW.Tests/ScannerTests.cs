using MitaBex;
using MitaBex.Controls;
using MitaBex.HW;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace MitaBexHW.Tests
{
    public class ScannerTests
    {
        [Fact]
        public void ConnectScannerGivesAConnectedScannerWhoseScanReturnsClouds()
        {
            using (var dev = new Devices())
            {
                dev.Scene(Path.Combine(dev.Dir("cameras", "SC1"), "a.png"), 32, 24, (x, y) => 80);
                dev.Dir("projectors", "PRJ1");
                dev.Ply(Path.Combine(dev.Dir("scanners", "SC1"), "1.ply"), new[] { 1f, 2f, 300f }, new[] { 4f, 5f, 310f }, new[] { -1f, 0f, 305f });
                dev.Ply(Path.Combine(dev.Dir("scanners", "SC1"), "2.ply"), new[] { 0f, 0f, 290f });
                File.WriteAllText(Path.Combine(dev.Dir("scanners", "SC1"), "data.json"), @"{""Profiles"": {""Default"": {""Camera"": {""ExposureTime"": 555}}}}");
                var setting = Json.FromString(@"{""SC1"": {""Profiles"": {""Default"": {
                    ""Camera"": {""DeviceInfo"": {""Serial"": ""SC1""}, ""ExposureTime"": 777},
                    ""Projector"": {""DeviceInfo"": {""Serial"": ""PRJ1""}}}}}}");

                // As the assembly tools do: the connect dialog names the scanner, then its saved profile connects it.
                var closer = new Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    var f = Application.OpenForms.OfType<FormAbeoscanConnect>().FirstOrDefault();
                    if (f == null || !f.Visible) return;
                    closer.Stop();
                    ((Button)f.Controls.Find("btConnect", true)[0]).PerformClick();
                };
                closer.Start();
                var dlg = new FormAbeoscanConnect();
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal(555, dlg.Scanner.Camera.ExposureTime);
                string token = dlg.Scanner.Signature;
                dlg.Scanner.Disconnect();

                var scanner = MitaBex.HW.Utils.ConnectScanner(setting, token, "Default");

                Assert.True(scanner.IsConnected);
                Assert.Equal("SC1", scanner.Signature);
                Assert.Equal(777, scanner.Camera.ExposureTime);
                var cloud = scanner.Scan();
                Assert.Equal(3u, cloud.Count);
                Assert.Equal(310f, cloud.VertexMat.GetPoint3fPixelAccessor()[1].Z);
                Assert.Equal(1u, scanner.Scan().Count);
                scanner.Disconnect();
                Assert.False(scanner.IsConnected);
            }
        }
    }
}
