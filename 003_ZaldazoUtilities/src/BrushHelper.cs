/*
 * GetSolidColorBrush builds a new SolidColorBrush from the given color on every call, so callers
 * never receive a shared brush instance.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Zaldazo.Utilities
{
    public class BrushHelper
    {
        #region Fields

        static Dictionary<string, SolidColorBrush> solidColorBrushes = new Dictionary<string,SolidColorBrush>();

        #endregion

        #region Methods

        public static SolidColorBrush GetSolidColorBrush(Color color)
        {
            return new SolidColorBrush(color);
        }

        #endregion
    }

}
