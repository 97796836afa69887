namespace Zaldazo.Utilities.DisplayFormatHelpers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text.RegularExpressions;

    [Guid("28B21F72-785D-46F4-9600-EE6D13BB9602"), ComVisible(true)]
    public class ReferenceHelper : IReferenceHelper
    {
        internal class AlphaInt : IComparable<ReferenceHelper.AlphaInt>
        {
            public int Value { get; set; }
            public bool IsChar { get; set; }

            public AlphaInt(string value)
            {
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

        private static string[] rangeEnds = null;

        private static string trailingToken = string.Empty;

        private static bool AlphaRange = false;

        private static string[] brackets = null;

        private static Regex rgxTrailingNumber = new Regex("[1-9]\\d*$");

        private static Regex rgxTrailingAlpha = new Regex("[A-Za-z]$");

        private static Regex rgxLeadingNumber = new Regex("^[1-9]\\d*");

        private static Regex rgxNumberWithinAlpha = new Regex("[1-9]\\d*[A-Za-z]*$");

        private static Regex rgxTrailingBracketedNumber = new Regex("([\\(\\[\\{]([1-9]\\d*)[\\)\\]\\}])$");

        private static Regex rgxTrailingNumberWithDot = new Regex("[1-9]\\d*.$");

        private const char NormalizedDelimiter = ',';

        public const string JoinDelimiter = ", ";

        public static string NormalizeDelimiters(string source)
        {
            return ReferenceHelper.NormalizeDelimiters(source, false, true);
        }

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
                    string text = normalizeDelimitersRegex.Replace(source, Convert.ToString(','));
                    if (treatSpaceAsDelimiter)
                    {
                        Regex regex = new Regex("[\\s]+[A-Za-z0-9]");
                        MatchCollection matchCollection = regex.Matches(text, 0);
                        if (matchCollection.Count > 0)
                        {
                            char[] array = text.ToCharArray();
                            foreach (Match match in matchCollection)
                            {
                                if (match.Index > 0 && array[match.Index - 1] != ',' && array[match.Index - 1] != '-')
                                {
                                    array[match.Index] = ',';
                                }
                            }
                            text = new string(array);
                        }
                        Regex regex2 = new Regex("[\\s]+");
                        text = regex2.Replace(text, string.Empty);
                    }
                    if (!useNormalizedDelimiter)
                    {
                        text = normalizeDelimitersRegex.Replace(text, ReferenceHelper.JoinDelimiter);
                    }
                    result = text;
                }
            }
            return result;
        }

        private static Regex GetNormalizeDelimitersRegex()
        {
            Regex result = null;
            string pattern = "[;:,]";
            result = new Regex(pattern);
            return result;
        }

        public static string ExpandReferences(string source)
        {
            return ReferenceHelper.ExpandReferencesInternal(source, false, true);
        }

        public static string ExpandReferences(string source, bool treatSpaceAsDelimiter = true)
        {
            return ReferenceHelper.ExpandReferencesInternal(source, false, treatSpaceAsDelimiter);
        }

        private static string ExpandReferencesInternal(string source, bool useNormalizedDelimiter, bool treatSpaceAsDelimiter)
        {
            string result;
            if (source == null)
            {
                result = source;
            }
            else
            {
                List<string> list = new List<string>();
                string value = ReferenceHelper.NormalizeDelimiters(source, true, treatSpaceAsDelimiter);
                IList<string> list2 = value.Split(new char[]
                {
                    ','
                }).ToList<string>();
                string token = string.Empty;
                foreach (string text in list2)
                {
                    if (text.IndexOf("-") > 0)
                    {
                        list.AddRange(ReferenceHelper.Expand(text, ref token));
                    }
                    else if (!string.IsNullOrWhiteSpace(text))
                    {
                        Match match = ReferenceHelper.rgxTrailingNumber.Match(text);
                        if (match.Success)
                        {
                            if (text != match.Value)
                            {
                                token = text.Remove(match.Index);
                                list.Add(text);
                            }
                            else
                            {
                                list.Add(string.Format("{0}{1}", token, text));
                            }
                        }
                        else
                        {
                            list.Add(text);
                        }
                    }
                }
                result = string.Join(useNormalizedDelimiter ? Convert.ToString(',') : ReferenceHelper.JoinDelimiter, list);
            }
            return result;
        }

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

        public static string GetReferencePrefix(string reference)
        {
            string result = string.Empty;
            Match match = ReferenceHelper.rgxTrailingNumber.Match(reference);
            Match match2 = Match.Empty;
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
                    match2 = ReferenceHelper.rgxTrailingAlpha.Match(reference);
                }
            }
            if ((match.Success && reference != match.Value) || (match2.Success && reference != match2.Value))
            {
                string text = reference.Remove(match.Success ? match.Index : match2.Index);
                if (ReferenceHelper.brackets != null)
                {
                    text += ReferenceHelper.brackets[0] + ReferenceHelper.brackets[1];
                }
                result = text;
            }
            ReferenceHelper.brackets = null;
            return result;
        }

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
                Match match = null;
                Match match2 = null;
                ReferenceHelper.trailingToken = string.Empty;
                ReferenceHelper.AlphaRange = false;
                ReferenceHelper.brackets = null;
                ReferenceHelper.FindRanges(ref match, ref match2);
                if (!match.Success && !match2.Success)
                {
                    if (!string.IsNullOrWhiteSpace(ReferenceHelper.trailingToken))
                    {
                        Match match3 = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.trailingToken);
                        if (match3.Success && ReferenceHelper.trailingToken == match3.Value)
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
                        list = ReferenceHelper.rangeEnds.ToList<string>();
                    }
                }
                else
                {
                    string text = ReferenceHelper.rangeEnds[0].Remove(match.Index);
                    if (match2 != Match.Empty)
                    {
                        string text2 = ReferenceHelper.rangeEnds[1].Remove(match2.Index);
                        if (!string.IsNullOrWhiteSpace(text2) && text != text2)
                        {
                            list = ReferenceHelper.rangeEnds.ToList<string>();
                        }
                        else if (match2.Length <= 0)
                        {
                            list = ReferenceHelper.rangeEnds.ToList<string>();
                        }
                        else
                        {
                            if (token != text && !string.IsNullOrWhiteSpace(text))
                            {
                                if (text.EndsWith(".") && token.EndsWith("."))
                                {
                                    Match match4 = ReferenceHelper.rgxTrailingNumberWithDot.Match(token);
                                    if (match4.Success)
                                    {
                                        text = (token.Remove(match4.Index) + text);
                                    }
                                }
                                token = text;
                            }
                            if (match.Value == match2.Value)
                            {
                                list.Add(token + match.Value);
                            }
                            else if (!ReferenceHelper.AlphaRange)
                            {
                                uint num = Convert.ToUInt32((ReferenceHelper.brackets == null) ? match.Value : match.Value.Replace(ReferenceHelper.brackets[0], "").Replace(ReferenceHelper.brackets[1], ""));
                                uint num2 = Convert.ToUInt32(((ReferenceHelper.brackets != null) ? match2.Value.Replace(ReferenceHelper.brackets[0], "").Replace(ReferenceHelper.brackets[1], "") : match2.Value));
                                for (uint num3 = num; num3 <= num2; num3++)
                                {
                                    if (ReferenceHelper.brackets == null)
                                    {
                                        list.Add(string.Format("{0}{1}{2}", token, num3, ReferenceHelper.trailingToken));
                                    }
                                    else
                                    {
                                        list.Add(string.Format("{0}{3}{1}{4}{2}", new object[]
                                        {
                                            token,
                                            num3,
                                            ReferenceHelper.trailingToken,
                                            ReferenceHelper.brackets[0],
                                            ReferenceHelper.brackets[1]
                                        }));
                                    }
                                }
                            }
                            else
                            {
                                int num4 = Convert.ToInt32(match.Value.ToUpper()[0]);
                                int num5 = Convert.ToInt32(match2.Value.ToUpper()[0]);
                                for (int i = num4; i <= num5; i++)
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

        private static void FindRanges(ref Match beginRange, ref Match endRange)
        {
            beginRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[0]);
            endRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[ReferenceHelper.rangeEnds.Length - 1]);
            while (beginRange.Success && endRange.Success && beginRange.Value == endRange.Value)
            {
                ReferenceHelper.trailingToken = beginRange.Value + ReferenceHelper.trailingToken;
                ReferenceHelper.rangeEnds[0] = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index);
                ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index);
                beginRange = ReferenceHelper.rgxNumberWithinAlpha.Match(ReferenceHelper.rangeEnds[0]);
                endRange = ReferenceHelper.rgxNumberWithinAlpha.Match(ReferenceHelper.rangeEnds[1]);
                if (beginRange.Success && endRange.Success && beginRange.Value != endRange.Value)
                {
                    Match match = ReferenceHelper.rgxLeadingNumber.Match(beginRange.Value);
                    Match match2 = ReferenceHelper.rgxLeadingNumber.Match(endRange.Value);
                    if (match.Success && match2.Success)
                    {
                        int num = match.Index + match.Length;
                        ReferenceHelper.trailingToken = beginRange.Value.Substring(num, beginRange.Length - num) + ReferenceHelper.trailingToken;
                        ReferenceHelper.rangeEnds[0] = ReferenceHelper.rangeEnds[0].Remove(beginRange.Index + match.Length);
                        ReferenceHelper.rangeEnds[1] = ReferenceHelper.rangeEnds[1].Remove(endRange.Index + match2.Length);
                        beginRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[0]);
                        endRange = ReferenceHelper.rgxTrailingNumber.Match(ReferenceHelper.rangeEnds[1]);
                    }
                }
            }
            if (!beginRange.Success)
            {
                ReferenceHelper.AlphaRange = true;
                beginRange = ReferenceHelper.rgxTrailingAlpha.Match(ReferenceHelper.rangeEnds[0]);
                endRange = ReferenceHelper.rgxTrailingAlpha.Match(ReferenceHelper.rangeEnds[1]);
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

        public static string ConsolidateReferences(string source)
        {
            string result;
            if (source == null)
            {
                result = null;
            }
            else
            {
                string source2 = ReferenceHelper.ExpandReferencesInternal(source, true, true);
                List<string> list = source2.Split(new char[]
                {
                    ','
                }).ToList<string>();
                result = ReferenceHelper.ConsolidateReferences(list);
            }
            return result;
        }

        public static string ConsolidateReferences(List<string> referenceList)
        {
            string result;
            if (referenceList == null)
            {
                result = null;
            }
            else
            {
                IList<string> list = new List<string>();
                List<int> list2 = new List<int>();
                IDictionary<string, IList<string>> dictionary = new Dictionary<string, IList<string>>();
                IDictionary<string, string[]> dictionary2 = new Dictionary<string, string[]>();
                IEnumerable<string> source = referenceList.OrderBy(i => i);
                using (IEnumerator<string> enumerator = source.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        string current = enumerator.Current;
                        Match match = ReferenceHelper.rgxTrailingNumber.Match(current);
                        Match match2 = Match.Empty;
                        if (!match.Success)
                        {
                            match = ReferenceHelper.rgxTrailingBracketedNumber.Match(current);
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
                                match2 = ReferenceHelper.rgxTrailingAlpha.Match(current);
                            }
                        }
                        if ((match.Success && current != match.Value) || (match2.Success && current != match2.Value))
                        {
                            string text = current.Remove(match.Success ? match.Index : match2.Index);
                            if (ReferenceHelper.brackets != null)
                            {
                                text += ReferenceHelper.brackets[0] + ReferenceHelper.brackets[1];
                            }
                            if (dictionary.ContainsKey(text))
                            {
                                dictionary[text].Add(match.Success ? match.Value : match2.Value);
                            }
                            else
                            {
                                dictionary.Add(text, new List<string>
                                {
                                    match.Success ? match.Value : match2.Value
                                });
                                if (ReferenceHelper.brackets != null)
                                {
                                    dictionary2.Add(text, ReferenceHelper.brackets);
                                }
                            }
                        }
                        else if (match.Success)
                        {
                            list2.Add(DataConvert.ToInt(match.Value));
                        }
                        else
                        {
                            list.Add(current);
                        }
                        ReferenceHelper.brackets = null;
                    }
                }
                if (list2.Count > 0)
                {
                    list2.Sort();
                    int num = list2.First<int>();
                    int num2 = num;
                    foreach (int current2 in list2.Skip(1))
                    {
                        if (current2 - num2 > 1)
                        {
                            list.Add(ReferenceHelper.CreateConsolidatedRange(num, num2, string.Empty, false));
                            num = current2;
                        }
                        num2 = current2;
                    }
                    list.Add(ReferenceHelper.CreateConsolidatedRange(num, num2, string.Empty, false));
                }
                foreach (string current3 in dictionary.Keys)
                {
                    List<ReferenceHelper.AlphaInt> list3 = new List<ReferenceHelper.AlphaInt>();
                    string token = current3;
                    if (dictionary2.ContainsKey(current3))
                    {
                        ReferenceHelper.brackets = dictionary2[current3];
                        token = token.Remove(token.Length - 2);
                        dictionary[current3].ToList<string>().ForEach(delegate (string i)
                        {
                            list3.Add(new ReferenceHelper.AlphaInt(i.Substring(1, i.Length - 2)));
                        });
                    }
                    else
                    {
                        dictionary[current3].ToList<string>().ForEach(delegate (string i)
                        {
                            list3.Add(new ReferenceHelper.AlphaInt(i));
                        });
                    }
                    list3.Sort();
                    ReferenceHelper.AlphaInt alphaInt = list3.First<ReferenceHelper.AlphaInt>();
                    ReferenceHelper.AlphaInt alphaInt2 = alphaInt;
                    foreach (ReferenceHelper.AlphaInt current4 in list3.Skip(1))
                    {
                        if (current4.Value == alphaInt2.Value || current4.Value - alphaInt2.Value > 1 || current4.IsChar != alphaInt2.IsChar)
                        {
                            list.Add(ReferenceHelper.CreateConsolidatedRange(alphaInt.Value, alphaInt2.Value, token, alphaInt2.IsChar));
                            alphaInt = current4;
                        }
                        alphaInt2 = current4;
                    }
                    list.Add(ReferenceHelper.CreateConsolidatedRange(alphaInt.Value, alphaInt2.Value, token, alphaInt2.IsChar));
                    ReferenceHelper.brackets = null;
                }
                result = string.Join(ReferenceHelper.JoinDelimiter, list);
            }
            return result;
        }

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
                    ','
                }).LongLength;
            }
            return result;
        }

        public static string ManageReferences(string references, string reference, bool isRemove)
        {
            string text = null;
            IList<string> list = references.Replace(ReferenceHelper.JoinDelimiter, ','.ToString()).Split(new char[]
            {
                ','
            }, StringSplitOptions.RemoveEmptyEntries).ToList<string>();
            if (!isRemove)
            {
                list.Add(reference);
            }
            else
            {
                list.Remove(reference);
            }
            text = string.Join(ReferenceHelper.JoinDelimiter, list);
            return text;
        }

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

        double IReferenceHelper.GetCount(string source)
        {
            return ReferenceHelper.GetCount(source);
        }
    }
}
