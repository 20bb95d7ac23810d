using System.Drawing;
using MitaBex.MV;
using Xunit;
using Image = MitaBex.MV.Image;

namespace MitaBex.Tests
{
    /// <summary>The image operations of the 008 vision blocks, called as the blocks call them (into a destination).</summary>
    public class ImageTests
    {
        static Image Gray(int w, int h, params byte[] px)
        {
            var img = new Image(new Size(w, h), PixelType.Gray8);
            var a = img.GetBytePixelAccessor();
            for (int i = 0; i < px.Length; i++) a[i] = px[i];
            return img;
        }

        static byte[] Pixels(Image img)
        {
            var a = img.GetBytePixelAccessor();
            var r = new byte[a.Size];
            for (int i = 0; i < r.Length; i++) r[i] = a[i];
            return r;
        }

        [Fact]
        public void ThresholdKeepsOnlyPixelsAboveIt()
        {
            var dst = new Image();
            Gray(4, 1, 10, 127, 128, 250).Threshold(dst, ThresholdType.Binary, 127, 200);
            Assert.Equal(new byte[] { 0, 0, 200, 200 }, Pixels(dst));
        }

        [Fact]
        public void DilateGrowsADotAndErodeShrinksItBack()
        {
            var dot = new Image(new Size(5, 5), PixelType.Gray8);
            dot.GetBytePixelAccessor()[12] = 255;
            var grown = new Image();
            dot.Dilate(grown, MorphShape.Rect, 1);
            byte[] block = { 0, 0, 0, 0, 0, 0, 255, 255, 255, 0, 0, 255, 255, 255, 0, 0, 255, 255, 255, 0, 0, 0, 0, 0, 0 };
            Assert.Equal(block, Pixels(grown));
            var shrunk = new Image();
            grown.Erode(shrunk, MorphShape.Rect, 1);
            Assert.Equal(Pixels(dot), Pixels(shrunk));
        }

        [Fact]
        public void CannyMarksOneColumnAtAStepEdge()
        {
            var step = new Image(new Size(8, 6), PixelType.Gray8);
            step.SubImage(new Rectangle(4, 0, 4, 6)).Clear(Color.FromArgb(200, 200, 200));
            var edges = new Image();
            step.Canny(edges, 50, 100);
            Assert.Equal(PixelType.Gray8, edges.PixelFormat);
            for (int y = 0; y < 6; y++)
                for (int x = 0; x < 8; x++)
                    Assert.Equal(x == 3 ? 255 : 0, Pixels(edges)[y * 8 + x]);
        }

        [Fact]
        public void BayerNamesGiveTheColourOfTheFirstPixels()
        {
            // An RG mosaic (R G / G B) of one colour: red 200, green 100, blue 50.
            var mosaic = new Image(new Size(4, 4), PixelType.Gray8);
            var a = mosaic.GetBytePixelAccessor();
            for (int i = 0; i < 16; i++)
            {
                int x = i % 4, y = i / 4;
                a[i] = (byte)(x % 2 == 0 && y % 2 == 0 ? 200 : x % 2 == 1 && y % 2 == 1 ? 50 : 100);
            }
            var bgr = new Image();
            mosaic.BayerRG2BGR(bgr);
            Assert.Equal(PixelType.BGR24, bgr.PixelFormat);
            var c = bgr.GetBGRPixelAccessor();
            for (int i = 0; i < 16; i++)
            {
                // The accessor gives the bytes in memory order: blue, green, red.
                Assert.Equal(50, c[i].R);
                Assert.Equal(100, c[i].G);
                Assert.Equal(200, c[i].B);
            }
            Assert.Equal(200, mosaic.BayerBG2BGR().GetBGRPixelAccessor()[5].R);
        }
    }
}
