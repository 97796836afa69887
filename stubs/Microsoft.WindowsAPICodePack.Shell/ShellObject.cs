/*
 * Stand-in for the Windows API Code Pack shell objects (Microsoft.WindowsAPICodePack.Shell.ShellObject and its
 * ShellThumbnail) that Zaldazo.Utilities.IconLookupHelper calls. A file's thumbnail is the file itself where WPF
 * can decode it as an image, else the icon associated with the file, scaled to 16, 32, 96 or 256 pixels.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject
    {
        private ShellObject(string parsingName)
        {
            Thumbnail = new ShellThumbnail(parsingName);
        }

        public static ShellObject FromParsingName(string parsingName) => new ShellObject(parsingName);

        public ShellThumbnail Thumbnail { get; }
    }

    public class ShellThumbnail
    {
        private readonly string path;

        internal ShellThumbnail(string path)
        {
            this.path = path;
        }

        public BitmapSource SmallBitmapSource => Scaled(16);

        public BitmapSource MediumBitmapSource => Scaled(32);

        public BitmapSource LargeBitmapSource => Scaled(96);

        public BitmapSource ExtraLargeBitmapSource => Scaled(256);

        private BitmapSource Scaled(int size)
        {
            BitmapSource source;
            try
            {
                source = BitmapFrame.Create(new Uri(System.IO.Path.GetFullPath(path)), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
            catch (NotSupportedException)
            {
                using (var icon = System.Drawing.Icon.ExtractAssociatedIcon(path))
                {
                    source = Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                }
            }
            double scale = (double)size / Math.Max(source.PixelWidth, source.PixelHeight);
            var scaled = new TransformedBitmap(source, new ScaleTransform(scale, scale));
            scaled.Freeze();
            return scaled;
        }
    }
}
