/*
 * Checks that ImageHelper turns a 40-by-30 PNG built in memory into an image and back, keeping its
 * size when none is given and taking a given size such as 20 by 15, and that null bytes give null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Zaldazo.Utilities;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class ImageTests
    {
        [Fact]
        public void BitmapToBytesAndBackKeepsItsSizeOrTakesTheNewOne()
        {
            var png = new MemoryStream();
            using (var bitmap = new Bitmap(40, 30))
            {
                bitmap.Save(png, ImageFormat.Png);
            }
            var image = ImageHelper.GetImageFromByteArray(png.ToArray());
            Assert.Equal(new Size(40, 30), image.Size);
            Assert.Equal(new Size(40, 30), ImageHelper.GetImageFromByteArray(ImageHelper.GetByteArrayFromImage(image)).Size);
            Assert.Equal(new Size(20, 15), ImageHelper.GetImageFromByteArray(ImageHelper.GetByteArrayFromImage(image, new Size(20, 15))).Size);
            Assert.Null(ImageHelper.GetImageFromByteArray(null));
        }
    }
}
