/*
 * Expands and compresses lists of references such as "R1, R2, R5-R7". Delimiters ';', ':' and ','
 * (and optionally spaces) are normalized to commas, ranges are expanded into single items, and the
 * reverse step groups items by prefix and writes runs of consecutive values back as ranges.
 * ExpandReferencesInternal splits the normalized text and passes each hyphenated part to Expand,
 * which calls FindRanges to peel off suffixes shared by both ends before generating items; a
 * prefix seen earlier carries over to later bare numbers. Static fields pass the range ends, the
 * peeled suffix and a bracket pair between these methods, so Expand resets them per range and the
 * consolidation methods clear brackets after use.
 */
namespace Zaldazo.Utilities.DisplayFormatHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    /// <summary>
    /// COM-visible with a fixed GUID; the IReferenceHelper members are explicit implementations
    /// that forward to the static methods, so interface and COM callers reach the same logic.
    /// </summary>
    [Guid("28B21F72-785D-46F4-9600-EE6D13BB9602"), ComVisible(true)]
    public class ReferenceHelper : IReferenceHelper
    {
        /// <summary>
        /// Sort key for one suffix during consolidation: a single letter is kept as a character
        /// value with IsChar set, anything else as a number.
        /// </summary>
        internal class AlphaInt : IComparable<ReferenceHelper.AlphaInt>
        {
            public int Value { get; set; }
            public bool IsChar { get; set; }

            public AlphaInt(string value)
            {
                // Only a one-character letter counts as a letter; its value is later passed to
                // Convert.ToChar by CreateConsolidatedRange to write the letter back.
                if (value.Length == 1 && char.IsLetter(value, 0))
                {
                    IsChar = true;
                    Value = DataConvert.ToInt32(value[0]);
                }
                else
                {
                    IsChar = false;
                    Value = DataConvert.ToInt32(value);
                }
            }

            public int CompareTo(ReferenceHelper.AlphaInt other)
            {
                int result;
                // Numbers compare with numbers and letters with letters by Value; across kinds the
                // letter is always greater, so a sorted list holds all numbers before all letters.
                if (IsChar == other.IsChar)
                {
                    result = Value.CompareTo(other.Value);
                }
                else if (IsChar && !other.IsChar)
                {
                    result = 1;
                }
                else
                {
                    result = -1;
                }
                return result;
            }
        }

        /// <summary>
        /// The two sides of the range being expanded, split on '-'; FindRanges trims them in place
        /// as shared suffixes are peeled off.
        /// </summary>
        private static string[] rangeEnds = null;

        /// <summary>
        /// Suffix shared by both range ends, built right to left by FindRanges and appended to
        /// every generated number.
        /// </summary>
        private static string trailingToken = string.Empty;

        /// <summary>
        /// Set by FindRanges when the varying part of both ends is a letter rather than a number.
        /// </summary>
        private static bool AlphaRange = false;

        /// <summary>
        /// Opening and closing bracket characters of a bracketed number, written by FindRanges,
        /// GetReferencePrefix and ConsolidateReferences and read by Expand and
        /// CreateConsolidatedRange.
        /// </summary>
        private static string[] brackets = null;

        /// <summary>
        /// The first digit must be 1-9, so "R05" matches "5" with prefix "R0", and "R0" has no
        /// trailing number at all.
        /// </summary>
        private static Regex rgxTrailingNumber = new Regex("[1-9]\\d*$");

        private static Regex rgxTrailingAlpha = new Regex("[A-Za-z]$");

        private static Regex rgxLeadingNumber = new Regex("^[1-9]\\d*");

        /// <summary>
        /// A number followed by any letters at the end, e.g. "1b" in "A1b"; used to peel letter
        /// suffixes that sit between two numbers.
        /// </summary>
        private static Regex rgxNumberWithinAlpha = new Regex("[1-9]\\d*[A-Za-z]*$");

        /// <summary>
        /// The opening and closing bracket kinds are matched independently, so "(3]" also matches.
        /// </summary>
        private static Regex rgxTrailingBracketedNumber = new Regex("([\\(\\[\\{]([1-9]\\d*)[\\)\\]\\}])$");

        /// <summary>
        /// The dot is unescaped, so this matches a number plus any single final character, e.g.
        /// "2." in "1.2.".
        /// </summary>
        private static Regex rgxTrailingNumberWithDot = new Regex("[1-9]\\d*.$");

        /// <summary>
        /// Internal delimiter used between the normalize, split and join steps; JoinDelimiter is
        /// the form handed back to callers.
        /// </summary>
        private const char NormalizedDelimiter = ',';

        public const string JoinDelimiter = ", ";

        /// <summary>
        /// Returns the list with ", " between items and with spaces treated as delimiters.
        /// </summary>
        public static string NormalizeDelimiters(string source)
        {
            return ReferenceHelper.NormalizeDelimiters(source, false, true);
        }

        /// <summary>
        /// Null gives null. Example "A1 A2; A3": ';' becomes ',', the space before "A2" becomes
        /// ',', the space after the comma is dropped, giving "A1,A2,A3", and then "A1, A2, A3"
        /// unless the comma form is requested.
        /// </summary>
        private static string NormalizeDelimiters(string source, bool useNormalizedDelimiter, bool treatSpaceAsDelimiter = true)
        {
            string result;
            if (source == null)
            {
                result = null;
            }
            else
            {
                Regex normalizeDelimitersRegex = ReferenceHelper.GetNormalizeDelimitersRegex();
                if (normalizeDelimitersRegex == null)
                {
                    result = source;
                }
                else
                {
                    string text = normalizeDelimitersRegex.Replace(source, Convert.ToString(NormalizedDelimiter));
                    if (treatSpaceAsDelimiter)
                    {
                        // Whitespace followed by a letter or digit separates two references unless
                        // it follows a comma or hyphen; spaces before a hyphen are never matched,
                        // so "A1 - A3" ends up as the range "A1-A3".
                        Regex spaceBeforeReferenceRegex = new Regex("[\\s]+[A-Za-z0-9]");
                        MatchCollection matchCollection = spaceBeforeReferenceRegex.Matches(text, 0);
                        if (matchCollection.Count > 0)
                        {
                            char[] chars = text.ToCharArray();
                            foreach (Match match in matchCollection)
                            {
                                // Index 0 is skipped so leading whitespace is only removed, not
                                // turned into an empty item. Only the first character of each
                                // whitespace run is overwritten; one-for-one replacement keeps all
                                // match indexes valid in the char array.
                                if (match.Index > 0 && chars[match.Index - 1] != NormalizedDelimiter && chars[match.Index - 1] != '-')
                                {
                                    chars[match.Index] = NormalizedDelimiter;
                                }
                            }
                            text = new string(chars);
                        }
                        // In this mode every remaining whitespace is removed, so a single
                        // reference cannot keep an inner space.
                        Regex whitespaceRegex = new Regex("[\\s]+");
                        text = whitespaceRegex.Replace(text, string.Empty);
                    }
                    if (!useNormalizedDelimiter)
                    {
                        // The same regex still matches the normalized commas, so each one becomes
                        // ", ".
                        text = normalizeDelimitersRegex.Replace(text, ReferenceHelper.JoinDelimiter);
                    }
                    result = text;
                }
            }
            return result;
        }

        /// <summary>
        /// Matches each of the three accepted delimiters ';', ':' and ','.
        /// </summary>
        private static Regex GetNormalizeDelimitersRegex()
        {
            return new Regex("[;:,]");
        }

        /// <summary>
        /// Expands ranges with spaces treated as delimiters and returns the items joined by ", ".
        /// </summary>
        public static string ExpandReferences(string source)
        {
            return ReferenceHelper.ExpandReferencesInternal(source, false, true);
        }

        /// <summary>
        /// Same as the single-argument form, but the caller chooses whether spaces separate
        /// references.
        /// </summary>
        public static string ExpandReferences(string source, bool treatSpaceAsDelimiter = true)
        {
            return ReferenceHelper.ExpandReferencesInternal(source, false, treatSpaceAsDelimiter);
        }

        /// <summary>
        /// Null returns null. Example "R1, 2, 5-7": normalized to "R1,2,5-7"; "R1" sets the prefix
        /// to "R", "2" becomes "R2", and Expand turns "5-7" into R5, R6, R7, giving "R1, R2, R5,
        /// R6, R7".
        /// </summary>
        private static string ExpandReferencesInternal(string source, bool useNormalizedDelimiter, bool treatSpaceAsDelimiter)
        {
            string result;
            if (source == null)
            {
                result = source;
            }
            else
            {
                List<string> expanded = new List<string>();
                string normalized = ReferenceHelper.NormalizeDelimiters(source, true, treatSpaceAsDelimiter);
                IList<string> parts = normalized.Split(new char[]
                {
                    NormalizedDelimiter
                }).ToList<string>();
                // Prefix of the last reference that had one; passed to Expand by ref so a range
                // can replace it and later bare numbers inherit the new value.
                string token = string.Empty;
                foreach (string reference in parts)
                {
                    // A hyphen at index 0, as in "-5", is not a range and falls through to the
                    // single-item handling.
                    if (reference.IndexOf("-") > 0)
                    {
                        expanded.AddRange(ReferenceHelper.Expand(reference, ref token));
                    }
                    else if (!string.IsNullOrWhiteSpace(reference))
                    {
                        // Empty parts from doubled delimiters were skipped above. Text before the
                        // trailing number becomes the new prefix and the item is kept as written;
                        // a bare number gets the current prefix prepended; an item with no
                        // trailing number is kept unchanged and leaves the prefix alone.
                        Match match = ReferenceHelper.rgxTrailingNumber.Match(reference);
                        if (match.Success)
                        {
                            if (reference != match.Value)
                            {
                                token = reference.Remove(match.Index);
                                expanded.Add(reference);
                            }
                            else
                            {
                                expanded.Add(string.Format("{0}{1}", token, reference));
                            }
                        }
                        else
                        {
                            expanded.Add(reference);
                        }
                    }
                }
                // The consolidation path asks for plain commas so it can split the result again.
                result = string.Join(useNormalizedDelimiter ? Convert.ToString(NormalizedDelimiter) : ReferenceHelper.JoinDelimiter, expanded);
            }
            return result;
        }

        /// <summary>
        /// Splits only on ';', ':' and ',' without trimming and without treating spaces as
        /// delimiters, so "A; B" yields "A" and " B".
        /// </summary>
        public static List<string> GetReferences(string token)
        {
            List<string> result = new List<string>();
            Regex normalizeDelimitersRegex = ReferenceHelper.GetNormalizeDelimitersRegex();
            if (normalizeDelimitersRegex != null)
            {
                result = normalizeDelimitersRegex.Split(token).ToList<string>();
            }
            return result;
        }

        /// <summary>
        /// Uses the same detection as ConsolidateReferences, so the result equals its group key:
        /// "R12" gives "R", "R(3)" gives "R()", "Rb" gives "R", and "12" or "A" gives an empty
        /// string.
        /// </summary>
        public static string GetReferencePrefix(string reference)
        {
            string result = string.Empty;
            Match match = ReferenceHelper.rgxTrailingNumber.Match(reference);
            Match alphaMatch = Match.Empty;
            if (!match.Success)
            {
                match = ReferenceHelper.rgxTrailingBracketedNumber.Match(reference);
                if (match.Success)
                {
                    ReferenceHelper.brackets = new string[]
                    {
                        match.Value.Substring(0, 1),
                        match.Value.Substring(match.Length - 1, 1)
                    };
                }
                else
                {
                    alphaMatch = ReferenceHelper.rgxTrailingAlpha.Match(reference);
                }
            }
            // A reference that is only the number or only the letter has no prefix and keeps the
            // empty result.
            if ((match.Success && reference != match.Value) || (alphaMatch.Success && reference != alphaMatch.Value))
            {
                string prefix = reference.Remove(match.Success ? match.Index : alphaMatch.Index);
                if (ReferenceHelper.brackets != null)
                {
                    prefix += ReferenceHelper.brackets[0] + ReferenceHelper.brackets[1];
                }
                result = prefix;
            }
            // Cleared so the bracket pair from this call is not seen by the next user of the
            // shared field.
            ReferenceHelper.brackets = null;
            return result;
        }

        /// <summary>
        /// Parses the trailing number, e.g. "R12" gives 12; blank input, no trailing number ("R",
        /// "R0") or a value too big for int gives 0, the last because TryParse sets the out value
        /// to 0 on failure.
        /// </summary>
        public static int GetReferenceNumber(string token)
        {
            int result = 0;
            if (!string.IsNullOrWhiteSpace(token))
            {
                Match match = ReferenceHelper.rgxTrailingNumber.Match(token);
                if (match.Success)
                {
                    int.TryParse(match.Value, out result);
                }
            }
            return result;
        }

        /// <summary>
        /// Expands one "begin-end" part. A part with two or more hyphens is returned unchanged.
        /// Otherwise FindRanges trims both ends to their varying values; different prefixes on the
        /// ends return the two ends as separate items, and a matching prefix generates every value
        /// in between. The ref token is updated to the range's prefix so following bare numbers
        /// inherit it.
        /// </summary>
        private static IList<string> Expand(string range, ref string token)
        {
            IList<string> list = new List<string>();
            ReferenceHelper.rangeEnds = range.Split(new char[]
            {
                '-'
            });
            if (ReferenceHelper.rangeEnds.Length > 2)
            {
                list.Add(range);
            }
            else
            {
                Match beginRange = null;
                Match endRange = null;
                // Reset per range because FindRanges only adds to trailingToken and only sets the
                // flags.
                ReferenceHelper.trailingToken = string.Empty;
                ReferenceHelper.AlphaRange = false;
                ReferenceHelper.brackets = null;
                ReferenceHelper.FindRanges(ref beginRange, ref endRange);
                // No varying part remains, e.g. "A1-A1": FindRanges peels "1" and then "A" into
                // trailingToken, leaving both ends empty, so the single item "A1" results. A
                // peeled value made only of digits gets the current prefix, since it had none of
                // its own.
                if (!beginRange.Success && !endRange.Success)
                {
                    if (!string.IsNullOrWhiteSpace(ReferenceHelper.trailingToken))
                    {
                        Match trailingNumber = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.trailingToken);
                        if (trailingNumber.Success && ReferenceHelper.trailingToken == trailingNumber.Value)
                        {
                            list.Add(token + ReferenceHelper.trailingToken);
                        }
                        else
                        {
                            list.Add(ReferenceHelper.trailingToken);
                        }
                    }
                    else
                    {
                        // Nothing was peeled and nothing varies: the two ends become two separate
                        // items.
                        list = ReferenceHelper.rangeEnds.ToList<string>();
                    }
                }
                else
                {
                    // Text on the begin side before its varying number or letter.
                    string prefix = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index);
                    if (endRange != Match.Empty)
                    {
                        string endPrefix = ReferenceHelper.rangeEnds[1].Remove(endRange.Index);
                        // "A1-B3" has different prefixes and is not expanded. An empty end prefix
                        // counts as shared, so "R1-3" expands to R1, R2, R3.
                        if (!string.IsNullOrWhiteSpace(endPrefix) && prefix != endPrefix)
                        {
                            list = ReferenceHelper.rangeEnds.ToList<string>();
                        }
                        else if (endRange.Length <= 0)
                        {
                            list = ReferenceHelper.rangeEnds.ToList<string>();
                        }
                        else
                        {
                            // A non-empty range prefix replaces the carried token; an empty one
                            // keeps it, which is how "5-7" after "R1" yields R5 to R7.
                            if (token != prefix && !string.IsNullOrWhiteSpace(prefix))
                            {
                                // Worked case: "1.2.5" leaves token "1.2."; for "3.1-3.4" the
                                // prefix is "3."; the pattern finds "2." in the token, so the
                                // prefix becomes "1." + "3." = "1.3." and the items run from 1.3.1
                                // to 1.3.4.
                                if (prefix.EndsWith(".") && token.EndsWith("."))
                                {
                                    Match dottedNumber = ReferenceHelper.rgxTrailingNumberWithDot.Match(token);
                                    if (dottedNumber.Success)
                                    {
                                        prefix = (token.Remove(dottedNumber.Index) + prefix);
                                    }
                                }
                                token = prefix;
                            }
                            // Both ends reduced to the same value produce a single item.
                            if (beginRange.Value == endRange.Value)
                            {
                                list.Add(token + beginRange.Value);
                            }
                            else if (!ReferenceHelper.AlphaRange)
                            {
                                // Bracket characters are stripped before conversion. A begin value
                                // greater than the end value leaves the loop unentered, so no
                                // items are produced.
                                uint first = Convert.ToUInt32((ReferenceHelper.brackets == null) ? beginRange.Value : beginRange.Value.Replace(ReferenceHelper.brackets[0], "").Replace(ReferenceHelper.brackets[1], ""));
                                uint last = Convert.ToUInt32(((ReferenceHelper.brackets != null) ? endRange.Value.Replace(ReferenceHelper.brackets[0], "").Replace(ReferenceHelper.brackets[1], "") : endRange.Value));
                                for (uint number = first; number <= last; number++)
                                {
                                    if (ReferenceHelper.brackets == null)
                                    {
                                        // The peeled suffix follows every number: "A1b2-A3b2"
                                        // gives A1b2, A2b2, A3b2.
                                        list.Add(string.Format("{0}{1}{2}", token, number, ReferenceHelper.trailingToken));
                                    }
                                    else
                                    {
                                        // Brackets wrap each number before the suffix: "R(1)-R(3)"
                                        // gives R(1), R(2), R(3).
                                        list.Add(string.Format("{0}{3}{1}{4}{2}", new object[]
                                        {
                                            token,
                                            number,
                                            ReferenceHelper.trailingToken,
                                            ReferenceHelper.brackets[0],
                                            ReferenceHelper.brackets[1]
                                        }));
                                    }
                                }
                            }
                            else
                            {
                                // Letters are uppercased and walked by character code, so "a-c"
                                // gives A, B, C, each after the current token.
                                int firstLetter = Convert.ToInt32(beginRange.Value.ToUpper()[0]);
                                int lastLetter = Convert.ToInt32(endRange.Value.ToUpper()[0]);
                                for (int i = firstLetter; i <= lastLetter; i++)
                                {
                                    list.Add(string.Format("{0}{1}", token, Convert.ToChar(i)));
                                }
                            }
                        }
                    }
                    else
                    {
                        list = ReferenceHelper.rangeEnds.ToList<string>();
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Walks both ends from the right, moving suffixes shared by both into trailingToken
        /// (prepended, so their order is kept) and trimming rangeEnds in place until the final
        /// parts differ. On return, beginRange and endRange sit on the varying numbers, on letters
        /// with AlphaRange set, or on bracketed numbers with brackets set.
        /// </summary>
        private static void FindRanges(ref Match beginRange, ref Match endRange)
        {
            beginRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[0]);
            endRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[ReferenceHelper.rangeEnds.Length - 1]);
            // Example "A1b2-A3b2": the shared "2" is peeled; then "1b" and "3b" are found, their
            // letter part "b" is peeled too, leaving "A1" and "A3" with trailingToken "b2".
            while (beginRange.Success && endRange.Success && beginRange.Value == endRange.Value)
            {
                ReferenceHelper.trailingToken = beginRange.Value + ReferenceHelper.trailingToken;
                ReferenceHelper.rangeEnds[0] = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index);
                ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index);
                beginRange = ReferenceHelper.rgxNumberWithinAlpha.Match(ReferenceHelper.rangeEnds[0]);
                endRange = ReferenceHelper.rgxNumberWithinAlpha.Match(ReferenceHelper.rangeEnds[1]);
                // Only the letters after the number move to trailingToken; the numbers stay so the
                // loop condition can test them again.
                if (beginRange.Success && endRange.Success && beginRange.Value != endRange.Value)
                {
                    Match beginNumber = ReferenceHelper.rgxLeadingNumber.Match(beginRange.Value);
                    Match endNumber = ReferenceHelper.rgxLeadingNumber.Match(endRange.Value);
                    if (beginNumber.Success && endNumber.Success)
                    {
                        int numberEnd = beginNumber.Index + beginNumber.Length;
                        ReferenceHelper.trailingToken = beginRange.Value.Substring(numberEnd, beginRange.Length - numberEnd) + ReferenceHelper.trailingToken;
                        ReferenceHelper.rangeEnds[0] = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index + beginNumber.Length);
                        ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index + endNumber.Length);
                        beginRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[0]);
                        endRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[1]);
                    }
                }
            }
            // The begin side does not end in a number, so a trailing letter is tried next.
            if (!beginRange.Success)
            {
                ReferenceHelper.AlphaRange = true;
                beginRange = ReferenceHelper.rgxTrailingAlpha.Match(ReferenceHelper.rangeEnds[0]);
                endRange = ReferenceHelper.rgxTrailingAlpha.Match(ReferenceHelper.rangeEnds[1]);
                // The same final letter on both ends, as in "R1a-R3a", is a suffix: it is peeled
                // and the search restarts on "R1" and "R3".
                if (beginRange.Success && endRange.Success && beginRange.Value == endRange.Value)
                {
                    ReferenceHelper.AlphaRange = false;
                    ReferenceHelper.trailingToken = beginRange.Value + ReferenceHelper.trailingToken;
                    ReferenceHelper.rangeEnds[0] = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index);
                    ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index);
                    ReferenceHelper.FindRanges(ref beginRange, ref endRange);
                }
                else if (!beginRange.Success && !endRange.Success)
                {
                    ReferenceHelper.AlphaRange = false;
                    beginRange = ReferenceHelper.rgxTrailingBracketedNumber.Match(ReferenceHelper.rangeEnds[0]);
                    endRange = ReferenceHelper.rgxTrailingBracketedNumber.Match(ReferenceHelper.rangeEnds[1]);
                    if (beginRange.Success && endRange.Success && beginRange.Value != endRange.Value)
                    {
                        ReferenceHelper.brackets = new string[]
                        {
                            beginRange.Value.Substring(0, 1),
                            endRange.Value.Substring(endRange.Length - 1, 1)
                        };
                    }
                }
            }
            else if (!endRange.Success)
            {
                endRange = ReferenceHelper.rgxTrailingAlpha.Match(ReferenceHelper.rangeEnds[1]);
                if (endRange.Success)
                {
                    ReferenceHelper.trailingToken = endRange.Value + ReferenceHelper.trailingToken;
                    ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index);
                    endRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[1]);
                }
            }
        }

        /// <summary>
        /// Expands first so ranges, spaces and carried prefixes become single items; e.g. "R3,
        /// R1-R2, R5" becomes "R1-R3, R5". Null gives null.
        /// </summary>
        public static string ConsolidateReferences(string source)
        {
            string result;
            if (source == null)
            {
                result = null;
            }
            else
            {
                string expanded = ReferenceHelper.ExpandReferencesInternal(source, true, true);
                List<string> references = expanded.Split(new char[]
                {
                    NormalizedDelimiter
                }).ToList<string>();
                result = ReferenceHelper.ConsolidateReferences(references);
            }
            return result;
        }

        /// <summary>
        /// Null gives null. Items with text before a trailing number, bracketed number or letter
        /// are grouped under that prefix; bare numbers go to one list; anything else is copied as
        /// is. Output holds the copied items first, then runs of bare numbers, then each prefix
        /// group's runs, joined with ", ".
        /// </summary>
        public static string ConsolidateReferences(List<string> referenceList)
        {
            string result;
            if (referenceList == null)
            {
                result = null;
            }
            else
            {
                IList<string> consolidated = new List<string>();
                List<int> numbers = new List<int>();
                IDictionary<string, IList<string>> suffixesByPrefix = new Dictionary<string, IList<string>>();
                IDictionary<string, string[]> bracketsByPrefix = new Dictionary<string, string[]>();
                // Default string ordering; numbers are sorted again numerically below, so this
                // mainly fixes the order of copied items and the order in which prefixes are first
                // added.
                IEnumerable<string> sorted = referenceList.OrderBy(i => i);
                using (IEnumerator<string> enumerator = sorted.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string reference = enumerator.Current;
                        Match match = ReferenceHelper.rgxTrailingNumber.Match(reference);
                        Match alphaMatch = Match.Empty;
                        if (!match.Success)
                        {
                            match = ReferenceHelper.rgxTrailingBracketedNumber.Match(reference);
                            if (match.Success)
                            {
                                ReferenceHelper.brackets = new string[]
                                {
                                    match.Value.Substring(0, 1),
                                    match.Value.Substring(match.Length - 1, 1)
                                };
                            }
                            else
                            {
                                alphaMatch = ReferenceHelper.rgxTrailingAlpha.Match(reference);
                            }
                        }
                        if ((match.Success && reference != match.Value) || (alphaMatch.Success && reference != alphaMatch.Value))
                        {
                            // For bracketed numbers the bracket pair is part of the key, so "R(3)"
                            // is keyed "R()" and never joins the "R" group.
                            string prefix = reference.Remove(match.Success ? match.Index : alphaMatch.Index);
                            if (ReferenceHelper.brackets != null)
                            {
                                prefix += ReferenceHelper.brackets[0] + ReferenceHelper.brackets[1];
                            }
                            if (suffixesByPrefix.ContainsKey(prefix))
                            {
                                suffixesByPrefix[prefix].Add(match.Success ? match.Value : alphaMatch.Value);
                            }
                            else
                            {
                                suffixesByPrefix.Add(prefix, new List<string>
                                {
                                    match.Success ? match.Value : alphaMatch.Value
                                });
                                // The bracket pair is stored with the first item of a key; later
                                // items with the same key reuse it.
                                if (ReferenceHelper.brackets != null)
                                {
                                    bracketsByPrefix.Add(prefix, ReferenceHelper.brackets);
                                }
                            }
                        }
                        else if (match.Success)
                        {
                            numbers.Add(DataConvert.ToInt(match.Value));
                        }
                        else
                        {
                            consolidated.Add(reference);
                        }
                        // Cleared per item so one item's bracket pair never applies to the next.
                        ReferenceHelper.brackets = null;
                    }
                }
                if (numbers.Count > 0)
                {
                    // A gap larger than one closes a run; a repeated number is absorbed into the
                    // current run, so 1, 2, 2, 3, 5 gives "1-3" and "5".
                    numbers.Sort();
                    int rangeStart = numbers.First<int>();
                    int rangeEnd = rangeStart;
                    foreach (int number in numbers.Skip(1))
                    {
                        if (number - rangeEnd > 1)
                        {
                            consolidated.Add(ReferenceHelper.CreateConsolidatedRange(rangeStart, rangeEnd, string.Empty, false));
                            rangeStart = number;
                        }
                        rangeEnd = number;
                    }
                    consolidated.Add(ReferenceHelper.CreateConsolidatedRange(rangeStart, rangeEnd, string.Empty, false));
                }
                foreach (string prefix in suffixesByPrefix.Keys)
                {
                    List<ReferenceHelper.AlphaInt> suffixes = new List<ReferenceHelper.AlphaInt>();
                    string token = prefix;
                    // For a bracketed group the last two characters (the pair) are cut from the
                    // key to get the token, the brackets are cut from each suffix to get the
                    // digits, and the shared field is set so CreateConsolidatedRange writes them
                    // back.
                    if (bracketsByPrefix.ContainsKey(prefix))
                    {
                        ReferenceHelper.brackets = bracketsByPrefix[prefix];
                        token = token.Remove(token.Length - 2);
                        suffixesByPrefix[prefix].ToList<string>().ForEach(delegate (string i)
                        {
                            suffixes.Add(new ReferenceHelper.AlphaInt(i.Substring(1, i.Length - 2)));
                        });
                    }
                    else
                    {
                        suffixesByPrefix[prefix].ToList<string>().ForEach(delegate (string i)
                        {
                            suffixes.Add(new ReferenceHelper.AlphaInt(i));
                        });
                    }
                    suffixes.Sort();
                    ReferenceHelper.AlphaInt rangeStart = suffixes.First<ReferenceHelper.AlphaInt>();
                    ReferenceHelper.AlphaInt rangeEnd = rangeStart;
                    foreach (ReferenceHelper.AlphaInt suffix in suffixes.Skip(1))
                    {
                        // Here a repeated suffix starts a new run, as do a gap and a switch
                        // between numbers and letters: R1, R2, R3, R5 gives "R1-R3, R5", while R2,
                        // R2 stays "R2, R2".
                        if (suffix.Value == rangeEnd.Value || suffix.Value - rangeEnd.Value > 1 || suffix.IsChar != rangeEnd.IsChar)
                        {
                            consolidated.Add(ReferenceHelper.CreateConsolidatedRange(rangeStart.Value, rangeEnd.Value, token, rangeEnd.IsChar));
                            rangeStart = suffix;
                        }
                        rangeEnd = suffix;
                    }
                    consolidated.Add(ReferenceHelper.CreateConsolidatedRange(rangeStart.Value, rangeEnd.Value, token, rangeEnd.IsChar));
                    // Cleared so the next prefix group is written without this group's brackets.
                    ReferenceHelper.brackets = null;
                }
                result = string.Join(ReferenceHelper.JoinDelimiter, consolidated);
            }
            return result;
        }

        /// <summary>
        /// Writes one run as token, open bracket, first, close bracket, a hyphen and the same for
        /// last, or just the first item when first equals last, taking the brackets from the shared
        /// field. With isChar the values are written with Convert.ToChar. E.g. token "R", 1 to 3
        /// and brackets '(' and ')' gives "R(1)-R(3)"; token "R", 5 to 5 with no brackets gives
        /// "R5".
        /// </summary>
        private static string CreateConsolidatedRange(int first, int last, string token, bool isChar = false)
        {
            string result;
            if (first != last)
            {
                if (isChar)
                {
                    result = string.Format("{0}{3}{1}{4}-{0}{3}{2}{4}", new object[]
                    {
                        token,
                        Convert.ToChar(first),
                        Convert.ToChar(last),
                        (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[0],
                        (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[1]
                    });
                }
                else
                {
                    result = string.Format("{0}{3}{1}{4}-{0}{3}{2}{4}", new object[]
                    {
                        token,
                        first,
                        last,
                        (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[0],
                        (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[1]
                    });
                }
            }
            else if (isChar)
            {
                result = string.Format("{0}{2}{1}{3}", new object[]
                {
                    token,
                    Convert.ToChar(first),
                    (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[0],
                    (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[1]
                });
            }
            else
            {
                result = string.Format("{0}{2}{1}{3}", new object[]
                {
                    token,
                    first,
                    (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[0],
                    (ReferenceHelper.brackets == null) ? "" : ReferenceHelper.brackets[1]
                });
            }
            return result;
        }

        /// <summary>
        /// Counts references after expansion, so "R1-R3, R5" counts 4; null or blank input counts
        /// 0. Splitting the ", "-joined result on ',' gives the right number of pieces, since only
        /// the count is used.
        /// </summary>
        public static double GetCount(string source)
        {
            double result;
            if (string.IsNullOrWhiteSpace(source))
            {
                result = 0.0;
            }
            else
            {
                result = ReferenceHelper.ExpandReferences(source).Split(new char[]
                {
                    NormalizedDelimiter
                }).LongLength;
            }
            return result;
        }

        /// <summary>
        /// Adds or removes one entry in a ", "-joined list and joins it again. Adding appends at
        /// the end even if the entry is already there; removing deletes only the first exact match.
        /// Entries are not expanded, so removing "R2" from "R1-R3" changes nothing.
        /// </summary>
        public static string ManageReferences(string references, string reference, bool isRemove)
        {
            // Empty entries are dropped, so a doubled delimiter does not leave an empty item.
            IList<string> list = references.Replace(ReferenceHelper.JoinDelimiter, NormalizedDelimiter.ToString()).Split(new char[]
            {
                NormalizedDelimiter
            }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            if (!isRemove)
            {
                list.Add(reference);
            }
            else
            {
                list.Remove(reference);
            }
            return string.Join(ReferenceHelper.JoinDelimiter, list);
        }

        /// <summary>
        /// Interface forwarders; this one and ExpandReferences use the defaults that treat spaces
        /// as delimiters.
        /// </summary>
        string IReferenceHelper.NormalizeDelimiters(string source)
        {
            return ReferenceHelper.NormalizeDelimiters(source);
        }

        string IReferenceHelper.ConsolidateReferences(string source)
        {
            return ReferenceHelper.ConsolidateReferences(source);
        }

        string IReferenceHelper.ExpandReferences(string source)
        {
            return ReferenceHelper.ExpandReferences(source);
        }

        /// <summary>
        /// Returns the same count as the static GetCount, including 0 for blank input.
        /// </summary>
        double IReferenceHelper.GetCount(string source)
        {
            return ReferenceHelper.GetCount(source);
        }
    }
}
