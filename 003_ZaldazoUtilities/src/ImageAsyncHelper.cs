/*
 * Lets a WPF Image take encoded image bytes through an attached Source property and shows them
 * without decoding on the UI thread. Each change of the property makes a new helper holding a copy
 * of the bytes and binds the Image's Source to that helper's ImageSource asynchronously, so the
 * decoding done in ImageHelper happens when the binding first reads the value.
 */
namespace Zaldazo.Utilities
{
    #region Using Directives

    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    #endregion //Using Directives

    public class ImageAsyncHelper : DependencyObject
    {
        #region Properties

        private BitmapSource imageSource;

        /// <summary>
        /// Null when the attached value is cleared, and ImageSource then gives null.
        /// </summary>
        private byte[] imageBytes;

        // Decoded on first read, which the async binding makes away from the UI thread.
        public BitmapSource ImageSource 
        {
            get { return this.imageSource ?? (this.imageSource = ImageHelper.GetImageSourceFromByteArray(this.imageBytes)); }
        }

        /// <summary>
        /// The callback casts its target to Image, so attaching this property to any other element
        /// type throws.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.RegisterAttached("Source", typeof(IList<byte>), typeof(ImageAsyncHelper), new PropertyMetadata()
        {
            PropertyChangedCallback = delegate(DependencyObject obj, DependencyPropertyChangedEventArgs e)
            {
                Binding binding = new Binding("ImageSource");
                ImageAsyncHelper imageAsyncHelper = new ImageAsyncHelper();

                imageAsyncHelper.imageBytes = ((IList<byte>)e.NewValue)?.ToArray();
                binding.Source = imageAsyncHelper;
                // WPF reads ImageSource off the UI thread here; the decoded BitmapImage is frozen,
                // so it can cross back to the UI thread.
                binding.IsAsync = true;
                ((Image)obj).SetBinding(Image.SourceProperty, binding);
            }
        });
        private static PropertyChangedCallback cp;
        #endregion //Properties

        public static IList<byte> GetSource(DependencyObject obj)
        {
            return (IList<byte>)obj.GetValue(ImageAsyncHelper.SourceProperty);
        }

        public static void SetSource(DependencyObject obj, IList<byte> value)
        {
            obj.SetValue(ImageAsyncHelper.SourceProperty, value);
        }
    }
}
