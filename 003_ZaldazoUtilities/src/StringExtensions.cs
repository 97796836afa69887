/*
 * String helpers for expanding tabs, trimming null-safely, and filtering characters.
 */
namespace Zaldazo.Utilities {
   using System;
   using System.Text;
   using System.Linq;


   public static class StringExtensions {
       /// <summary>
       /// Each segment before a tab is padded up to the next multiple of tabLength. For example,
       /// "ab\tc" with the default 8 becomes "ab" plus six spaces plus "c". A segment of exactly 8
       /// characters gets a full 8 spaces. A line with no tab is returned unchanged.
       /// </summary>
       public static string ReplaceTabWithSpaces(this string line, int tabLength = 8) {
             var retVal = string.Empty;
             var values = line.Split(new[] { '\t' });
             return values.Length > 1 ? values.Take(values.Length - 1).Aggregate(retVal, (current, val) => (current + val) + new string(' ', tabLength - (val.Length % tabLength))) + values.Last() : line;
        }


       public static string TrimEx(this string str) {
           if(str == null)
               return null;

           return str.Trim();
       } 
      #region ASCII, AlphaNumeric
      /// <summary>
      /// Keeps codes 32 through 127 and drops control characters such as tab and newline, as well
      /// as all non-ASCII characters.
      /// </summary>
      static public string GetASCIIOnlyString(this string str)
      {
         StringBuilder sb = new StringBuilder();

         foreach (char c in str)
            if (c > (char)31 && c < (char)128)
               sb.Append(c);

         return sb.ToString();
      }

      static public string GetLetterAndDigitOnlyString(this string str)
      {
         StringBuilder sb = new StringBuilder();

         foreach (char c in str)
            if (char.IsLetterOrDigit(c))
               sb.Append(c);

         return sb.ToString();
      }
       #endregion
   }
}
