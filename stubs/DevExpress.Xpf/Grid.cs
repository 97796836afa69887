/*
 * Stand-in for the DevExpress WPF grid types that Zaldazo.Utilities.DataControlBaseExtensions calls
 * (DevExpress.Xpf.Grid.DataControlBase / DataViewBase, DevExpress.Xpf.Core.Native.LayoutHelper). Columns are
 * field names taken from the items' public properties; a layout is an XML list of those columns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;
using DevExpress.Xpf.Core.Native;

namespace DevExpress.Xpf.Core.Native
{
    public static class LayoutHelper
    {
        /// <summary>First element of the visual tree under treeRoot (itself included) that fits the predicate.</summary>
        public static FrameworkElement FindElement(FrameworkElement treeRoot, Predicate<FrameworkElement> predicate)
        {
            if (predicate(treeRoot))
            {
                return treeRoot;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(treeRoot); i++)
            {
                var found = VisualTreeHelper.GetChild(treeRoot, i) is FrameworkElement child ? FindElement(child, predicate) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

namespace DevExpress.Xpf.Grid
{
    public class DataViewBase : Control
    {
        public DataControlBase DataControl { get; internal set; }

        public void ChangeHorizontalScrollOffsetBy(double offset)
        {
            if (LayoutHelper.FindElement(this, p => p is ScrollViewer) is ScrollViewer viewer)
            {
                viewer.ScrollToHorizontalOffset(viewer.HorizontalOffset + offset);
            }
        }
    }

    public class DataControlBase : Control
    {
        private DataViewBase view;

        public IEnumerable ItemsSource { get; set; }

        public List<string> Columns { get; } = new List<string>();

        public DataViewBase View
        {
            get => view;
            set
            {
                view = value;
                view.DataControl = this;
            }
        }

        public void PopulateColumns()
        {
            Columns.Clear();
            var first = ItemsSource?.Cast<object>().FirstOrDefault();
            if (first != null)
            {
                Columns.AddRange(TypeDescriptor.GetProperties(first).Cast<PropertyDescriptor>().Select(p => p.Name));
            }
        }

        public void SaveLayoutToStream(Stream stream)
        {
            // Only each column's field name is written here, whereas a DevExpress grid's saved
            // layout also holds column settings such as width, order and sorting.
            new XElement("Layout", Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c)))).Save(stream);
        }

        public void RestoreLayoutFromStream(Stream stream)
        {
            Columns.Clear();
            Columns.AddRange(XElement.Load(stream).Elements("Column").Select(c => (string)c.Attribute("FieldName")));
        }
    }
}
