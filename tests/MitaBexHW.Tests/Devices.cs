using System;
using System.Drawing;
using System.IO;

namespace MitaBexHW.Tests
{
    /// <summary>
    /// A device folder for the vision SDK stand-in (MITABEX_DEVICES), made fresh per test: scenes are drawn here,
    /// so every expected pixel is known.
    /// </summary>
    public class Devices : IDisposable
    {
        public string Root { get; } = Path.Combine(Path.GetTempPath(), "hwdev-" + Guid.NewGuid().ToString("N"));

        public Devices()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("MITABEX_DEVICES", Root);
        }

        public string Dir(params string[] parts)
        {
            var d = Path.Combine(Root, Path.Combine(parts));
            Directory.CreateDirectory(d);
            return d;
        }

        /// <summary>A grey scene: pixel (x, y) = f(x, y).</summary>
        public void Scene(string file, int w, int h, Func<int, int, int> f)
        {
            using (var bmp = new Bitmap(w, h))
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++)
                    {
                        int v = System.Math.Max(0, System.Math.Min(255, f(x, y)));
                        bmp.SetPixel(x, y, Color.FromArgb(v, v, v));
                    }
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            }
        }

        public void Dispose()
        {
            try { Directory.Delete(Root, true); } catch { }
        }
    }
}
