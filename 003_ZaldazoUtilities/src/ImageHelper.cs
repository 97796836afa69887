namespace Zaldazo.Utilities
{
    #region Using Directives

    using System;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    using Drawing = System.Drawing;
    using Drawing2D = System.Drawing.Drawing2D;
    using Imaging = System.Drawing.Imaging;

    #endregion //Using Directives

    /// <summary>
    /// Encapsulates Image Conversion helper utilities.
    /// </summary>
    public class ImageHelper
    {
        #region Delegates

        private delegate byte[] MyDelegate();

        private delegate BitmapFrame MyDelegate2();

        #endregion //Delegates

        #region Methods

        #region Imports

        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);

        #endregion //Imports

        /// <summary>
        /// Gets the byte array from image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public static byte[] GetByteArrayFromImage(Drawing.Image image)
        {
            return ImageHelper.GetByteArrayFromImage(image, new Drawing.Size(0, 0));
        }

        /// <summary>
        /// Gets the byte array from image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <param name="newSize">The new size. Use Empty size to retain current dimensions.</param>
        /// <returns></returns>
        public static byte[] GetByteArrayFromImage(Drawing.Image image, Drawing.Size newSize)
        {
            if (image != null)
            {
                Imaging.ImageFormat imageFormat = image.RawFormat;

                // An image made in memory (MemoryBmp) has no encoder for its raw format; like Image.Save to
                // a file, such an image is saved as PNG.
                if (!Imaging.ImageCodecInfo.GetImageEncoders().Any(codec => codec.FormatID == imageFormat.Guid))
                {
                    imageFormat = Imaging.ImageFormat.Png;
                }

                if (newSize.Height > 0 && newSize.Width > 0)
                {
                    image = image.GetThumbnailImage(newSize.Width, newSize.Height, null, IntPtr.Zero);
                }

                byte[] imgByte;

                using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
                {
                    //Save to Memory
                    image.Save(stream, imageFormat);
                    imgByte = stream.ToArray();
                }
                return imgByte;
            }
            return null;
        }

        /// <summary>
        /// Gets the byte array from image.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        /// <returns></returns>
        public static byte[] GetByteArrayFromImage(BitmapImage imageSource)
        {
            return ImageHelper.GetByteArrayFromImage(imageSource, new Drawing.Size(0, 0));
        }

        /// <summary>
        /// Gets the byte array from image.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        /// <param name="newSize">The new size. Use Empty size to retain current dimensions.</param>
        /// <returns></returns>
        public static byte[] GetByteArrayFromImage(BitmapImage imageSource, Drawing.Size newSize)
        {
            if (imageSource != null)
            {
                Stream stream = imageSource.StreamSource;

                // Verify data and reset position to head of stream; a MemoryStream, as the images made
                // here have, gives its bytes even once closed, and the image's stream is left open
                byte[] buffer = null;
                if (stream is MemoryStream memoryStream)
                {
                    buffer = memoryStream.ToArray();
                }
                else if (stream != null && stream.Length > 0)
                {
                    stream.Position = 0;
                    using (BinaryReader br = new BinaryReader(stream, System.Text.Encoding.UTF8, true))
                    {
                        //BinaryReader - inherits Stream - simple retrieval
                        buffer = br.ReadBytes((int)stream.Length);
                    }
                }
                return buffer;
            }
            return null;
        }

        /// <summary>
        /// Gets the image from byte array.
        /// </summary>
        /// <param name="byteArray">The byte array.</param>
        /// <returns></returns>
        public static Drawing.Image GetImageFromByteArray(byte[] byteArray)
        {
            if (byteArray != null)
            {
                // The stream stays open: GDI+ reads from it for the lifetime of the image.
                MemoryStream stream = new MemoryStream(byteArray);
                return Drawing.Image.FromStream(stream);
            }
            return null;
        }

        /// <summary>
        /// Gets the image from image source.
        /// </summary>
        /// <param name="bitmapSource">The bitmap source.</param>
        /// <returns></returns>
        public static Drawing.Image GetImageFromImageSource(BitmapSource bitmapSource)
        {
            if (bitmapSource != null)
            {
                // The stream stays open: GDI+ reads from it for the lifetime of the image.
                MemoryStream stream = new MemoryStream();
                BmpBitmapEncoder bitmapEncoder = new BmpBitmapEncoder();
                bitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                bitmapEncoder.Save(stream);
                stream.Flush();
                stream.Position = 0;

                return Drawing.Image.FromStream(stream);
            }
            return null;
        }

        /// <summary>
        /// Gets the image from image source.
        /// </summary>
        /// <param name="bitmapImage">The bitmap image.</param>
        /// <returns></returns>
        public static Drawing.Image GetImageFromImageSource(BitmapImage bitmapImage)
        {
            if (bitmapImage != null)
            {
                return GetImageFromImageSource(bitmapImage as BitmapSource);
            }
            return null;
        }

        /// <summary>
        /// Gets the image source from stream.
        /// </summary>
        /// <param name="stream">The stream.</param>
        /// <returns></returns>
        public static BitmapImage GetImageSourceFromStream(Stream stream)
        {
            if (stream != null)
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                image.CacheOption = BitmapCacheOption.OnLoad;
                StopWatch.Start("ImageHelper.GetImageSourceFromStream: BitmapImage.EndInit()");
                image.EndInit();
                StopWatch.Stop("ImageHelper.GetImageSourceFromStream: BitmapImage.EndInit()");
                image.Freeze();

                return image;
            }
            return null;
        }

        /// <summary>
        /// Gets the image source from byte array.
        /// </summary>
        /// <param name="byteArray">The byte array.</param>
        /// <returns></returns>
        public static BitmapImage GetImageSourceFromByteArray(byte[] byteArray)
        {
            if (byteArray != null)
            {
                using (MemoryStream stream = new MemoryStream(byteArray))
                {
                    return ImageHelper.GetImageSourceFromStream(stream);
                }
            }

            return null;
        }


        /// <summary>
        /// Creates the resized image.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="margin">The margin.</param>
        /// <returns></returns>
        private static BitmapFrame CreateResizedImage(ImageSource source, int width, int height, int margin)
        {
            if (source == null)
            {
                return null;
            }

            var rect = new Rect(margin, margin, width - margin * 2, width * source.Height / source.Width - margin * 2);
            var group = new DrawingGroup();
            RenderOptions.SetBitmapScalingMode(group, BitmapScalingMode.HighQuality);
            group.Children.Add(new ImageDrawing(source, rect));

            var drawingVisual = new DrawingVisual();
            using (var drawingContext = drawingVisual.RenderOpen())
                drawingContext.DrawDrawing(group);

            var resizedImage = new RenderTargetBitmap(width, Convert.ToInt32(width * source.Height / source.Width), 96, 96, PixelFormats.Default);
            resizedImage.Render(drawingVisual);
            resizedImage.Freeze();

            return BitmapFrame.Create(resizedImage);
        }

        /// <summary>
        /// Gets the resized image source from image source. Automatically uses max or min values if in range and retains aspect ratios.
        /// </summary>
        /// <param name="imageSource">The image source to get resized image from.</param>
        /// <param name="resizeWidth">Width of the resize.</param>
        /// <param name="resizeHeight">Height of the resize.</param>
        /// <returns></returns>
        public static byte[] GetResizedByteArrayFromImageSource(ImageSource imageSource, int resizeWidth, int resizeHeight)
        {
            byte[] imgBytes = null;

            if (imageSource != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    BitmapFrame frame = BitmapFrame.Create(CreateResizedImage(imageSource, resizeWidth, resizeHeight, 0));

                    encoder.Frames.Add(frame);
                    encoder.Save(stream);

                    imgBytes = stream.ToArray();
                }
            }

            return imgBytes;
        }

        /// <summary>
        /// Gets the byte array from image source.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        /// <returns></returns>
        public static byte[] GetByteArrayFromImageSource(ImageSource imageSource)
        {
            byte[] imgBytes = null;

            if (imageSource != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    BitmapFrame frame = BitmapFrame.Create((BitmapSource)imageSource);

                    encoder.Frames.Add(frame);
                    encoder.Save(stream);

                    imgBytes = stream.ToArray();
                }
            }

            return imgBytes;
        }

        /// <summary>
        /// Gets the image source from image.
        /// </summary>
        /// <param name="image">The image.</param>
        /// <returns></returns>
        public static BitmapImage GetImageSourceFromImage(Drawing.Image image)
        {
            if (image != null)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    image.Save(stream, Imaging.ImageFormat.Png);
                    stream.Position = 0;

                    return ImageHelper.GetImageSourceFromStream(stream);
                }
            }

            return null;
        }


        /// <summary>
        /// Gets the image source from icon.
        /// </summary>
        /// <param name="icon">The icon.</param>
        /// <returns></returns>
        /// <exception cref="System.ComponentModel.Win32Exception"></exception>
        public static ImageSource GetImageSourceFromIcon(Drawing.Icon icon)
        {
            if (icon != null)
            {
                //Convert Icon to ImageSource using interop services
                Drawing.Bitmap bitmap = icon.ToBitmap();
                IntPtr hBitmap = bitmap.GetHbitmap();

                ImageSource imageSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                      hBitmap,
                      IntPtr.Zero,
                      Int32Rect.Empty,
                      BitmapSizeOptions.FromEmptyOptions());

                //CleanUp
                if (!ImageHelper.DeleteObject(hBitmap))
                {
                    throw new Win32Exception();
                }

                if (imageSource.CanFreeze)
                {
                    imageSource.Freeze();
                }

                return imageSource;
            }

            return null;
        }

        /// <summary>
        /// Resizes the byte array.
        /// </summary>
        /// <param name="thumbnailBytes">The thumbnail bytes.</param>
        /// <param name="maxSize">The max size.</param>
        /// <returns></returns>
        public static byte[] CleanupThumbnailBytes(byte[] thumbnailBytes, int maxSize = 512)
        {
            byte[] imgBytes = null;

            if (thumbnailBytes != null)
            {
                using (MemoryStream stream = new MemoryStream(thumbnailBytes))
                {
                    BitmapImage image = GetImageSourceFromStream(stream);
                    imgBytes = CleanupThumbnailImage(image, maxSize);
                }

            }

            return imgBytes;
        }

        /// <summary>
        /// Resizes the image source.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        /// <param name="maxSize">The max size.</param>
        /// <returns></returns>
        public static byte[] CleanupThumbnailImage(ImageSource imageSource, int maxSize = 512)
        {
            byte[] imgBytes = null;

            if (imageSource != null)
            {


                if (imageSource.Width > maxSize || imageSource.Height > maxSize)
                {
                    if (imageSource.Height > imageSource.Width)
                    {
                        int newWidth = (int)(maxSize * (imageSource.Width / imageSource.Height));
                        imgBytes = ImageHelper.GetResizedByteArrayFromImageSource(imageSource, newWidth, maxSize);
                    }
                    else
                    {
                        int newHeight = (int)(maxSize * (imageSource.Height / imageSource.Width));
                        imgBytes = ImageHelper.GetResizedByteArrayFromImageSource(imageSource, maxSize, newHeight);
                    }
                }
                else
                {
                    imgBytes = ImageHelper.GetByteArrayFromImageSource(imageSource);
                }
            }

            return imgBytes;
        }

        /// <summary>
        /// Gets the thumbnail bytes.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="actualWidth">Width of the actual.</param>
        /// <param name="actualHeight">Height of the actual.</param>
        /// <returns></returns>
        public static byte[] GetThumbnailBytes(Visual visual, double actualWidth, double actualHeight)
        {
            byte[] thumbnailBytes = null;

            double maxValue = Math.Max(actualWidth, actualHeight);
            double scale = 512 / maxValue;
            RenderTargetBitmap renderedBitmap = null;
            renderedBitmap = ImageHelper.CreateRenderTargetBitmap(visual, actualWidth, actualHeight, scale);

            thumbnailBytes = ImageHelper.GetByteArrayFromImageSource(renderedBitmap);

            // CreateRenderTargetBitmap freezes the bitmap, and a frozen bitmap cannot be cleared.
            if (renderedBitmap != null && !renderedBitmap.IsFrozen)
            {
                renderedBitmap.Clear();
            }

            renderedBitmap = null;

            return thumbnailBytes;
        }

        /// <summary>
        /// Encapsulates bitmap processing for a visual element, like a WPF usercontrol or DataGrid.
        /// </summary>
        /// <param name="visual">The visual.</param>
        /// <param name="actualWidth">Width of the actual.</param>
        /// <param name="actualHeight">Height of the actual.</param>
        /// <param name="scale">The scale.</param>
        /// <returns></returns>
        public static RenderTargetBitmap CreateRenderTargetBitmap(Visual visual, double actualWidth, double actualHeight, double scale)
        {
            double renderHeight = actualHeight * scale;
            double renderWidth = actualWidth * scale;
            RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)renderWidth, (int)renderHeight, 96, 96, PixelFormats.Pbgra32);
            VisualBrush sourceBrush = new VisualBrush(visual);

            DrawingVisual drawingVisual = new DrawingVisual();
            DrawingContext drawingContext = drawingVisual.RenderOpen();

            using (drawingContext)
            {
                drawingContext.PushTransform(new ScaleTransform(scale, scale));
                drawingContext.DrawRectangle(sourceBrush, (Pen)null, new Rect(new Point(0, 0), new Point(actualWidth, actualHeight)));
            }
            renderBitmap.Render(drawingVisual);
            renderBitmap.Freeze();

            return renderBitmap;
        }

        /// <summary>
        /// Creates the render target bitmap.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="m">The m.</param>
        /// <param name="height">The height.</param>
        /// <param name="width">The width.</param>
        /// <returns></returns>
        public static RenderTargetBitmap CreateRenderTargetBitmap(UIElement element, System.Windows.Media.Matrix m, double height = 0d, double width = 0d)
        {
            double dpiX = 96;
            double dpiY = 96;

            dpiX = m.M11 * 96;
            dpiY = m.M22 * 96;

            if (height == 0d)
            {
                height = element.RenderSize.Height;
            }

            if (width == 0d)
            {
                width = element.RenderSize.Width;
            }

            RenderTargetBitmap bmp = new RenderTargetBitmap(
                (int)Math.Ceiling(width * m.M11), (int)Math.Ceiling(height * m.M22),
                dpiX, dpiY,
                PixelFormats.Pbgra32);

            bmp.Render(element);
            bmp.Freeze();

            return bmp;
        }

        /// <summary>
        /// Creates the system drawing bitmap.
        /// </summary>
        /// <param name="wpfBitmap">The WPF bitmap.</param>
        /// <returns></returns>
        public static Drawing.Bitmap CreateSystemDrawingBitmap(RenderTargetBitmap wpfBitmap)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(wpfBitmap));

            System.IO.MemoryStream ms = new MemoryStream();
            encoder.Save(ms);
            ms.Position = 0;

            // The stream stays open: GDI+ reads from it for the lifetime of the bitmap.
            return new Drawing.Bitmap(ms);
        }

        /// <summary>
        /// Creates a metafile stream from the specified bitmap.
        /// </summary>
        /// <param name="image">The bitmap to convert.</param>
        /// <returns></returns>
        public static MemoryStream CreateMetaFileStream(Drawing.Bitmap image)
        {
            //Get Device context.
            Drawing.Graphics tmp = null;

            Drawing.Imaging.Metafile metafile = null;
            MemoryStream ret = new MemoryStream();
            try
            {
                using (tmp = Drawing.Graphics.FromImage(image))
                {
                    IntPtr ctrDC = tmp.GetHdc();
                    metafile = new Drawing.Imaging.Metafile(ret, ctrDC);
                    tmp.ReleaseHdc(ctrDC);
                }

                using (tmp = Drawing.Graphics.FromImage(metafile))
                {
                    //Change Filter options.
                    //hq = High quality
                    tmp.SmoothingMode = Drawing.Drawing2D.SmoothingMode.HighQuality;
                    tmp.InterpolationMode = Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    tmp.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                    tmp.CompositingQuality = Drawing.Drawing2D.CompositingQuality.HighQuality;

                    Imaging.MetafileHeader hd = metafile.GetMetafileHeader();
                    //Convert image size to Source Resolution.
                    tmp.ScaleTransform(hd.DpiX / tmp.DpiX, hd.DpiY / tmp.DpiY);
                    //Generate Metafile as Pixel.
                    tmp.PageUnit = Drawing.GraphicsUnit.Pixel;
                    tmp.DrawImage(image, 0, 0);
                }
            }
            finally
            {
                if (tmp != null)
                {
                    tmp.Dispose();
                }

                if (metafile != null)
                {
                    metafile.Dispose();
                }
            }

            return ret;
        }
        #endregion //Methods
    }
}
