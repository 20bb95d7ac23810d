// Part of the vision SDK stand-in (see DeviceFolder.cs): raw frames as the SDKs hand them over, and image files read
// into them.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace VisionSdk
{
    /// <summary>An 8-bit frame, rows packed: 1 channel (mono or Bayer raw) or 3 channels (B, G, R).</summary>
    public class Frame
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int Channels { get; set; }
        public byte[] Data { get; set; }

        public Frame(int width, int height, int channels)
        {
            Width = width; Height = height; Channels = channels;
            Data = new byte[width * height * channels];
        }

        /// <summary>Reads an image file as B, G, R.</summary>
        public static Frame Load(string file)
        {
            using (var src = new Bitmap(file))
            using (var bmp = new Bitmap(src.Width, src.Height, PixelFormat.Format24bppRgb))
            {
                using (var g = Graphics.FromImage(bmp)) g.DrawImage(src, 0, 0, src.Width, src.Height);
                var f = new Frame(bmp.Width, bmp.Height, 3);
                var bd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                for (int y = 0; y < f.Height; y++)
                    Marshal.Copy(bd.Scan0 + y * bd.Stride, f.Data, y * f.Width * 3, f.Width * 3);
                bmp.UnlockBits(bd);
                return f;
            }
        }

        public Frame ToGray()
        {
            if (Channels == 1) return this;
            var g = new Frame(Width, Height, 1);
            for (int i = 0; i < Width * Height; i++)
                g.Data[i] = (byte)((Data[3 * i] * 29 + Data[3 * i + 1] * 150 + Data[3 * i + 2] * 77 + 128) >> 8);
            return g;
        }
    }
}
