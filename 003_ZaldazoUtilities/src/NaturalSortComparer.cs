using System.Collections.Generic;
using System.Text.RegularExpressions;
using System;

namespace Zaldazo.Utilities
{
    /*This comparison class is used to implement "natural order" sorting where String values that contain numerical
     * portions in them will be sorted in a "human readable" manner instead of lexigraphically.  For example, the values
     * "test1 notebook", "test2 notebook", "test10 notebook" will be sorted in that order using this sorting class.  Normally,
     * sorting these items lexigraphically would result in the order "test1 notebook", "test10 notebook", "test2 notebook".
     */
    public class NaturalSortComparer<T> : IComparer<String>, IDisposable
    {
        private bool isAscending;

        public NaturalSortComparer(bool inAscendingOrder = true)
        {
            isAscending = inAscendingOrder;
        }

        #region IComparer<string> Members

        public int Compare(string x, string y)
        {
            if (x == y || (x == null && y == null)) return 0;
            else if (x == null && y != null) return -1;
            else if (y == null && x != null) return 1;

            string[] xParts;
            if (!table.TryGetValue(x, out xParts))
            {
                xParts = Regex.Split(x.Replace(" ", ""), "([0-9]+)");
                table.Add(x, xParts);
            }

            string[] yParts;
            if (!table.TryGetValue(y, out yParts))
            {
                yParts = Regex.Split(y.Replace(" ", ""), "([0-9]+)");
                table.Add(y, yParts);
            }

            int returnVal;

            for (int i = 0; i < xParts.Length && i < yParts.Length; i++)
            {
                if (xParts[i] != yParts[i])
                {
                    returnVal = PartCompare(xParts[i], yParts[i]);
                    return isAscending ? returnVal : -returnVal;
                }
            }
            if (yParts.Length > xParts.Length)
            {
                returnVal = -1;
            }
            else if (xParts.Length > yParts.Length)
            {
                returnVal = 1;
            }
            else
            {
                returnVal = 0;
            }

            return isAscending ? returnVal : -returnVal;
        }

        #endregion

        #region IComparer<string> Members

        int IComparer<String>.Compare(string x, string y)
        {
            return Compare(x, y);
        }

        #endregion

        private static int PartCompare(string left, string right)
        {
            int x, y;
            if (!int.TryParse(left, out x))
                return left.CompareTo(right);

            if (!int.TryParse(right, out y))
                return left.CompareTo(right);

            return x.CompareTo(y);
        }

        private Dictionary<String, String[]> table = new Dictionary<String, String[]>();

        public void Dispose()
        {
            table.Clear();
            table = null;
        }
    }
}
