namespace Zaldazo.Utilities
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Media;
    using Microsoft.WindowsAPICodePack.Shell;

    using Zaldazo.Utilities.Logging;

    #endregion //Using Directives

    /// <summary>
    /// Provides extended file icon lookup functionality.
    /// </summary>
    public static class IconLookupHelper
    {
        #region Members

        static Dictionary<string, Icon> imageSourceLookup = new Dictionary<string, Icon>();

        #endregion //Members

        #region Methods

        /// <summary>
        /// Gets the file icon for the specified file extension.
        /// </summary>
        /// <param name="extension">The file extension.</param>
        /// <param name="size">The size of the file icon to retrieve.</param>
        /// <returns></returns>
        public static ImageSource GetFileIcon(string extension, IconLookup.IconSize size)
        {
            ImageSource imageSource = null;
            try
            {
                // Icons are cached per extension and size.
                string key = $"{extension}|{size}";
                if (!imageSourceLookup.ContainsKey(key))
                {
                    Icon icon = IconLookup.GetFileIcon(extension, size, false);
                    imageSourceLookup.Add(key, icon);
                }

                imageSource = ImageHelper.GetImageSourceFromIcon(imageSourceLookup[key]);
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
            }

            return imageSource;
        }

        /// <summary>
        /// Gets the file icon by file path.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        /// <param name="size">The size.</param>
        public static ImageSource GetFileIconFromPath(string filepath, IconLookup.IconSize size)
        {
            try
            {
                switch (size)
                {
                    case IconLookup.IconSize.Small: return ShellObject.FromParsingName(filepath).Thumbnail.SmallBitmapSource;
                    case IconLookup.IconSize.Medium: return ShellObject.FromParsingName(filepath).Thumbnail.MediumBitmapSource;
                    case IconLookup.IconSize.Large: return ShellObject.FromParsingName(filepath).Thumbnail.LargeBitmapSource;
                    case IconLookup.IconSize.ExtraLarge: return ShellObject.FromParsingName(filepath).Thumbnail.ExtraLargeBitmapSource;
                }
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
            }

            return null;
        }

        #endregion //Methods
    }
}
