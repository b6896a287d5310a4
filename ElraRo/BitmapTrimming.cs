/*
 * Crops bitmaps to the smallest box holding pixels with nonzero alpha, plus a margin. Trimming
 * scans inward from each edge for the first such pixel, widens the box by the margin, clamps it to
 * the image, clones that region and disposes its input. NormalizedImage with type 0 reads the
 * input as four stacked bands of lineHeight rows, crops each one, lays the crops side by side in
 * one wide row and crops that row again; any other type only crops. On both paths the bitmap
 * passed in is disposed, so callers must use only the returned one.
 */
using System;
using System.Drawing;

namespace ElraRo
{
    public class BitmapTrimming
    {
        public static Bitmap NormalizedImage(Bitmap bitmap, int lineHeight, int type)
        {
            if (type == 0)
            {
                // Four times the source width, so the four crops, each no wider than the source,
                // always fit side by side; the final Trimming cuts away the unused right part.
                Bitmap trimmingBitmap = new Bitmap(bitmap.Width * 4, lineHeight);
                Graphics g = Graphics.FromImage(trimmingBitmap);
                int top = 0;
                int left = 0;
                for (int i = 0; i < 4; i++)
                {
                    // Band i starts at row i × lineHeight (row 40 for i = 2 with lineHeight 20),
                    // so the source must be at least 4 × lineHeight rows tall for Clone to
                    // succeed.
                    Rectangle cloneRectangle = new Rectangle(0, top, bitmap.Width, lineHeight);
                    Bitmap lineBitmap = bitmap.Clone(cloneRectangle, bitmap.PixelFormat);
                    // Trimming disposes lineBitmap, so only its returned crop needs disposing
                    // after drawing.
                    Bitmap trimmingBitmapLineBitmap = Trimming(lineBitmap, 10);
                    g.DrawImage(trimmingBitmapLineBitmap, left, 0);
                    // Each crop is drawn directly after the previous one, so the crops' margins
                    // keep the content of neighbouring bands apart.
                    left += trimmingBitmapLineBitmap.Width;
                    trimmingBitmapLineBitmap.Dispose();
                    top += lineHeight;
                }
                g.Dispose();
                bitmap.Dispose();
                return Trimming(trimmingBitmap, 10);
            }
            else
            {
                return Trimming(bitmap, 10);
            }
        }
        public static Bitmap Trimming(Bitmap bitmap, Int32 margin)
        {

            int width = bitmap.Width;
            int height = bitmap.Height;

            int top = 0;
            int left = 0;
            int right = width;
            // These defaults cover the whole image: if no pixel has nonzero alpha, none of the
            // scans change them and the full image is returned.
            int bottom = height;

            // 上からトリミングを行う
            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    if (bitmap.GetPixel(i, j).A != 0)
                    {
                        top = j;
                        // Forces the outer loop to end too, so only the first row with content
                        // counts; the other three scans stop the same way.
                        j = height;
                        break;
                    }
                }
            }
            // 下からトリミングを行う
            for (int j = height - 1; j >= 0; j--)
            {
                for (int i = 0; i < width; i++)
                {
                    if (bitmap.GetPixel(i, j).A != 0)
                    {
                        // bottom and right are exclusive, one past the last row or column with
                        // content.
                        bottom = j + 1;
                        j = 0;
                        break;
                    }
                }
            }
            // 左からトリミングを行う
            for (int i = 0; i < width; i++)
            {
                for (int j = 0; j < height; j++)
                {
                    if (bitmap.GetPixel(i, j).A != 0)
                    {
                        left = i;
                        i = width;
                        break;
                    }
                }
            }
            // 右からトリミングを行う
            for (int i = width - 1; i >= 0; i--)
            {
                for (int j = 0; j < height; j++)
                {
                    if (bitmap.GetPixel(i, j).A != 0)
                    {
                        right = i + 1;
                        i = 0;
                        break;
                    }
                }
            }
            // Example: width 100, height 20, content in columns 30–59 and rows 5–14, margin 10
            // gives top −5 clamped to 0, bottom 25 clamped to 20, left 20 and right 70, so the
            // crop is 50 × 20 at (20, 0).
            top = top - margin;
            left = left - margin;
            right = right + margin;
            bottom = bottom + margin;
            if (top < 0) top = 0;
            if (left < 0) left = 0;
            if (right > width) right = width;
            if (bottom > height) bottom = height;
            Rectangle cloneRectangle = new Rectangle(left, top, right - left, bottom - top);
            Bitmap trimmingBitmap = bitmap.Clone(cloneRectangle, bitmap.PixelFormat);
            bitmap.Dispose();


            return trimmingBitmap;
        }
    }
}
