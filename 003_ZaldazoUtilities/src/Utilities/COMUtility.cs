/*
 * Fully releases a COM wrapper by calling Marshal.ReleaseComObject until its count reaches zero;
 * null and non-COM objects are ignored. Afterwards the wrapper cannot be used from managed code.
 */
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities.Utilities
{
    class ComUtility
    {
        /// <summary>
        /// This one is preferrable to the CleanUpCOMAssembly.
        /// </summary>
        /// <param name="comObj"></param>
        public static void ReleaseComObject(object comObj)
        {
            if (comObj == null || !Marshal.IsComObject(comObj))
                return;

            while (Marshal.ReleaseComObject(comObj) > 0)
            {
            }
        }
    }
}
