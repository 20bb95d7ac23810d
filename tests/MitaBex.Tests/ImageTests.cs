using System.Drawing;
using System.Linq;
using MitaBex.Math;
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

        [Fact]
        public void ArithmeticSaturatesIntegralSumsSplitMergeRoundTripsAndAdaptiveThresholdMarksAStep()
        {
            // Gray8 arithmetic rounds (11·1.6 = 17.6 is 18) and clips to 0..255
            var a = Gray(4, 1, 11, 100, 200, 250);
            var b = Gray(4, 1, 20, 50, 100, 10);
            Assert.Equal(new byte[] { 21, 110, 210, 255 }, Pixels(a + 10.0));
            Assert.Equal(new byte[] { 0, 0, 50, 100 }, Pixels(a - 150.0));
            Assert.Equal(new byte[] { 18, 160, 255, 255 }, Pixels(a * 1.6));
            Assert.Equal(new byte[] { 31, 150, 255, 255 }, Pixels(a + b));
            Assert.Equal(new byte[] { 0, 50, 100, 240 }, Pixels(a - b));

            // three channels merge in order (blue first in memory, as the accessor reads it) and split back; the integral of
            // each is its (w+1)x(h+1) sum table
            byte[] blue = { 1, 2, 3, 4, 5, 6 }, green = { 10, 20, 30, 40, 50, 60 }, red = { 255, 255, 255, 255, 255, 255 };
            var bgr = Image.Merge(new[] { Gray(3, 2, blue), Gray(3, 2, green), Gray(3, 2, red) });
            Assert.Equal(PixelType.BGR24, bgr.PixelFormat);
            var px = bgr.GetBGRPixelAccessor()[5];
            Assert.Equal(new[] { 6, 60, 255 }, new int[] { px.R, px.G, px.B });
            Assert.Equal(new[] { blue, green, red }, bgr.Split().Select(Pixels));
            var sums = bgr.Integral(ImageDepth.Float).GetPoint3fPixelAccessor();
            Assert.Equal(new float[] { 0, 0, 0, 0, 0, 1, 3, 6, 0, 5, 12, 21 }, Enumerable.Range(0, 12).Select(i => sums[i].X));
            Assert.Equal(new Point3f(21, 210, 1530), sums[11]);

            // a step from 0 to 100 (radius 1: Gaussian means 0, 25, 75, 100 across, C 1): only the dark pixel next to the
            // edge is below its mean less C
            var step = new Image(new Size(4, 4), PixelType.Gray8);
            step.SubImage(new Rectangle(2, 0, 2, 4)).Clear(Color.FromArgb(100, 100, 100));
            var dst = new Image();
            step.AdaptiveThreshold(dst, AdaptiveMethod.WeightedMean, ThresholdType.Binary, 255, 1, 1);
            for (int i = 0; i < 16; i++) Assert.Equal(i % 4 == 1 ? 0 : 255, Pixels(dst)[i]);
        }
    }
}
