/*
 * Checks BitmapTrimming on synthetic ARGB bitmaps. Trimming must crop to the opaque shape plus the
 * given margin on every side. NormalizedImage with type 0 must cut a tall image into four bands
 * and lay them left to right in one row no taller than the given height.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using ElraRo;
using Xunit;

namespace Kotonoha.Tests
{
    public class BitmapTrimmingTests
    {
        [Fact]
        public void TrimmingCutsOutTheShapeWithItsMargin()
        {
            // A new Format32bppArgb bitmap is fully transparent, so the filled rectangle is the
            // only opaque area.
            var bitmap = new Bitmap(100, 100, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 40, 30, 10, 15);
            }

            // Worked numbers: the shape spans x 40..49 and y 30..44. With margin 10 the crop
            // starts at (30,20), so the shape lands at x 10..19 and y 10..24. The result is
            // 10+10+10 = 30 wide and 10+15+10 = 35 tall.
            Bitmap result = BitmapTrimming.Trimming(bitmap, 10);

            Assert.Equal(255, result.GetPixel(10, 10).A);
            Assert.Equal(255, result.GetPixel(19, 24).A);
            // The pixels one step outside each edge of the shape belong to the margin and must be
            // transparent.
            Assert.Equal(0, result.GetPixel(9, 10).A);
            Assert.Equal(0, result.GetPixel(10, 9).A);
            Assert.Equal(0, result.GetPixel(20, 24).A);
            Assert.Equal(0, result.GetPixel(19, 25).A);
            Assert.Equal(30, result.Width);
            Assert.Equal(35, result.Height);
        }

        [Fact]
        public void NormalizedImageTypeZeroLaysTheFourLinesSideBySide()
        {
            Color[] colors = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
            var bitmap = new Bitmap(40, 120, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(bitmap))
            {
                for (int i = 0; i < 4; i++)
                {
                    using (var brush = new SolidBrush(colors[i]))
                    {
                        // Each square sits 10 px into its own 30 px band (y 10, 40, 70, 100) and
                        // is centred horizontally in the 40 px width.
                        g.FillRectangle(brush, 15, i * 30 + 10, 10, 10);
                    }
                }
            }

            Bitmap result = BitmapTrimming.NormalizedImage(bitmap, 30, 0);

            var seen = new List<int>();
            for (int x = 0; x < result.Width; x++)
            {
                Color c = result.GetPixel(x, 15);
                // Along row 15 each run of one opaque colour is recorded once, so the list gives
                // the left-to-right order of the bands.
                if (c.A != 0 && (seen.Count == 0 || seen[seen.Count - 1] != c.ToArgb())) seen.Add(c.ToArgb());
            }
            Assert.Equal(new[] { Color.Red.ToArgb(), Color.Lime.ToArgb(), Color.Blue.ToArgb(), Color.Yellow.ToArgb() }, seen);
            Assert.True(result.Height <= 30);
        }
    }
}
