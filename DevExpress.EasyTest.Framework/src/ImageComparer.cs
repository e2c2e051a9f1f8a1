/*
 * Compares two images pixel by pixel and marks where they differ. GetImagesDiffs builds a
 * black-and-white mask and reports whether every pixel matched. A mask pixel is white where the
 * colour distance is over a percentage limit. AddDiffsToImage then paints the white mask pixels
 * onto a copy of an image in the mark colour given to the constructor.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DevExpress.EasyTest.Framework
{
    public class ImageComparer
    {
        Color markColor;
        int limit;

        public ImageComparer(int limit, string markColor) {
            // Prefixing 'ff' gives a fully opaque alpha byte, so the constructor expects six hex
            // digits of RGB.
            markColor = "ff" + markColor;
            int c = int.Parse(markColor,System.Globalization.NumberStyles.HexNumber);
            this.markColor = Color.FromArgb(c);
            this.limit = limit;
        }
        public Bitmap GetImagesDiffs(Image img1, Image img2, out bool areEqual) {
            // Images of different sizes never match.
            areEqual = img1.Size == img2.Size;
            Bitmap bmp1 = new Bitmap(img1);
            Bitmap bmp2 = new Bitmap(img2);
            // Sizes come from the first image; a pixel that the second image lacks counts as
            // different.
            Bitmap bmdiff = new Bitmap(img1.Width, img1.Height);
            for(int i = 0; i < img1.Width; ++i) {
                for(int j = 0; j < img1.Height; ++j) {
                    int r, g, b, d;
                    // areEqual is left alone here because such pixels exist only when the sizes
                    // differ, and the size check has already set it false.
                    if(i >= bmp2.Width || j >= bmp2.Height) {
                        bmdiff.SetPixel(i, j, Color.White);
                        continue;
                    }
                    r = bmp1.GetPixel(i, j).R - bmp2.GetPixel(i, j).R;
                    g = bmp1.GetPixel(i, j).G - bmp2.GetPixel(i, j).G;
                    b = bmp1.GetPixel(i, j).B - bmp2.GetPixel(i, j).B;
                    // Euclidean RGB distance scaled by 100/255; the cast truncates the root before
                    // scaling. Example: every channel off by 30 gives sqrt(2700)=51, then
                    // 5100/255=20, which passes a limit of 20. The largest possible value is 172.
                    d = (int)Math.Sqrt(r * r + g * g + b * b) * 100 / (255);
                    if(d <= limit) {
                        bmdiff.SetPixel(i, j, Color.Black);
                    }
                    else {
                        bmdiff.SetPixel(i, j, Color.White);
                        areEqual = false;
                    }
                }
            }
            bmp1.Dispose();
            bmp2.Dispose();
            return bmdiff;
        }
        public Image AddDiffsToImage(Image img1, Bitmap diffs) {
            Bitmap bmp1 = new Bitmap(img1);
            for(int i = 0; i < img1.Width; ++i) {
                for(int j = 0; j < img1.Height; ++j) {
                    // White mask pixels have R=255 and black ones R=0, so this picks out the
                    // differing pixels.
                    if(diffs.GetPixel(i, j).R > 0) {
                        bmp1.SetPixel(i, j, markColor);
                    }
                }
            }
            return bmp1;
        }
    }
}
