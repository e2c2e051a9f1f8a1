using System.Drawing;
using DevExpress.EasyTest.Framework;
using Xunit;

public class ImageComparisonTests {
    static Bitmap Image(int shift) {
        Bitmap bmp = new Bitmap(4, 3);
        for(int i = 0; i < 4; i++)
            for(int j = 0; j < 3; j++)
                bmp.SetPixel(i, j, Color.FromArgb(100, 100, 100));
        bmp.SetPixel(2, 1, Color.FromArgb(100 + shift, 100 + shift, 100 + shift));
        return bmp;
    }
    // The colour distance is a truncated percentage of 255: a shift of 30 on each channel gives
    // 20, which the limit of 20 still allows; 32 gives 21.
    [Theory]
    [InlineData(0)]
    [InlineData(30)]
    public void ImagesWithinTheLimitMatch(int shift) {
        Assert.Null(ImageHelper.CompareImage(Image(0), Image(shift)));
    }
    [Fact]
    public void PixelsPastTheLimitAreMarkedInTheMarkColour() {
        Bitmap diff = (Bitmap)ImageHelper.CompareImage(Image(0), Image(32));
        Assert.Equal(Color.Red.ToArgb(), diff.GetPixel(2, 1).ToArgb());
        Assert.Equal(Color.FromArgb(100, 100, 100).ToArgb(), diff.GetPixel(1, 1).ToArgb());
        bool areEqual;
        Bitmap mask = new ImageComparer(20, "00FF00").GetImagesDiffs(Image(0), Image(32), out areEqual);
        Assert.False(areEqual);
        Assert.Equal(Color.White.ToArgb(), mask.GetPixel(2, 1).ToArgb());
        Assert.Equal(Color.Black.ToArgb(), mask.GetPixel(0, 0).ToArgb());
        // A screenshot of another size differs: the pixels it lacks are marked.
        Bitmap cropped = Image(0).Clone(new Rectangle(0, 0, 3, 3), Image(0).PixelFormat);
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)ImageHelper.CompareImage(Image(0), cropped)).GetPixel(3, 0).ToArgb());
        Assert.NotNull(ImageHelper.CompareImage(cropped, Image(0)));
    }
}
