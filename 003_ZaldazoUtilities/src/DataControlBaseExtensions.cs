/*
 * Extension methods for DevExpress grid views and controls: one rebuilds a view's columns while
 * keeping its horizontal scroll position, and the others turn the saved grid layout into a string
 * or restore a layout from such a string. Layout text passes through a MemoryStream in both
 * directions, because the grid's layout API reads and writes streams.
 */
using System.IO;
using DevExpress.Xpf.Grid;
using System.Windows.Controls;
using System.Windows;
using DevExpress.Xpf.Core.Native;
using System.Text;

namespace Zaldazo.Utilities
{
    public static class DataControlBaseExtensions
    {
        #region DataViewBase functions

        /// <summary>
        /// Populates the columns using the current ItemsSource
        /// </summary>
        /// <param name="view"></param>
        public static void PopulateColumns(this DataViewBase view)
        {
            // The offset is captured before PopulateColumns and reapplied through
            // ChangeHorizontalScrollOffsetBy afterwards; when no ScrollViewer is found in the
            // view, the offset is left alone.
            double offset = 0;
            ScrollViewer viewer = LayoutHelper.FindElement(view, p => p is ScrollViewer) as ScrollViewer;

            if (viewer != null)
            {
                offset = viewer.ContentHorizontalOffset;
            }

            if (view.DataControl != null)
            {
                view.DataControl.PopulateColumns();
            }

            if (viewer != null)
            {
                view.ChangeHorizontalScrollOffsetBy(offset);
            }
        }

        #endregion

        #region DataControlBase functions

        public static string GetLayoutXML(this DataControlBase dataControl)
        {
            string result = string.Empty;
            using (MemoryStream stream = new MemoryStream())
            {
                dataControl.SaveLayoutToStream(stream);
                // Rewinds past what SaveLayoutToStream just wrote, so the reader starts at the
                // beginning.
                stream.Position = 0;
                using (StreamReader reader = new StreamReader(stream))
                {
                    result = reader.ReadToEnd();
                    reader.Close();
                }
                stream.Close();
            }
            return result;
        }

        public static void RestoreLayoutFromXmlString(this DataControlBase dataControl, string layoutXML)
        {
            // Null, empty or whitespace-only strings are ignored, leaving the current layout as it
            // is; other text is turned into UTF-8 bytes, as GetLayoutXML read it, for RestoreLayoutFromStream.
            if (!string.IsNullOrWhiteSpace(layoutXML))
            {
                byte[] byteArray = Encoding.UTF8.GetBytes(layoutXML);
                using(MemoryStream ms = new MemoryStream(byteArray))
                {
                    dataControl.RestoreLayoutFromStream(ms);
                    ms.Close();
                }
            }
        }

        #endregion
    }
}
