/*
 * Formats doubles as text with a fixed culture instead of the thread's current one, so the output
 * doesn't change with the user's regional settings.
 */
using System;
using System.Globalization;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Provides overrides to the data types to display in a more regional sensitive manner.
    /// </summary>
    public static class DataDisplayExtensions
    {
        /// <summary>
        /// Created once per application domain and shared by every call.
        /// </summary>
        private static CultureInfo enUSCultureInfo = CultureInfo.CreateSpecificCulture("en-US");

        /// <summary>
        /// A simple extension that emits the en-US culture representation of a double.
        /// (Which is how we store it in the database).
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string ToEnUSString(this Double d)
        {
            // Uses the default format with en-US rules, e.g. 1234.5 becomes "1234.5"; under a
            // culture with a comma decimal separator a plain ToString would give "1234,5".
            return d.ToString(enUSCultureInfo);
        }

        /// <summary>
        /// A simple extension that emits the Invariant culture representation
        /// of the double.
        /// This is always useful in cases such as creating SQL statements for transmission to the network.
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static string ToInvariantString(this Double d)
        {
            return d.ToString(CultureInfo.InvariantCulture);
        }
    }
}
