/*
 * Splits delimited text while keeping separators that sit inside quoted spans.
 */
namespace Zaldazo.Utilities{
    using System.Collections.Generic;

    public class StringParser {

        public static string[] Split(string str, char sep) {
            return Split(str, sep, '"');
        }

        /// <summary>
        /// Quote characters are dropped from the output, and consecutive separators collapse into
        /// one. For example, a,,"b,c",d gives ["a", "b,c", "d"]. A leading separator yields an
        /// empty first field, a trailing one adds no field, and an empty string gives an empty
        /// array. Passing 0 as consol turns quoting off.
        /// </summary>
        public static string[] Split(string str, char sep, char consol) {
            bool in_consol = false, was_sep = false;
            bool is_sep = false;
            int len = str.Length;
            string curr = "";
            List<string> parts = new List<string>();
            for (int i = 0; i < len; ++i) {
                is_sep = false;
                if (str[i] == consol && consol!=0)
                    in_consol = !in_consol;
                if (!in_consol) {
                    if (str[i] == sep) {
                        if (!was_sep) {
                            parts.Add(curr);
                            curr = "";
                            was_sep = true;
                            is_sep = true;
                        }
                    } else {
                        was_sep = false;
                    }
                }
                if (in_consol && str[i] == sep) {
                    curr += str[i];
                } else if (str[i] != sep && (str[i] !=consol || consol==0) ) {
                    curr += str[i];
                }
                if (!is_sep && i == len - 1)
                    parts.Add(curr);
            }
            return parts.ToArray();
        }
    }
}
