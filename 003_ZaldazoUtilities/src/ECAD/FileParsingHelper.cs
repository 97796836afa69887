/*
 * Extracts pieces of design-file text: GetBlock finds a block by tag, or by block-start character
 * when the tag is blank, and copies it up to its balanced end. GetNextLine steps through a section
 * one line at a time, and DecodeParamLine splits one line into separator-delimited parameters with
 * grouping and escapes. GetBlock and GetNextLine take the read position by ref and move it past
 * what they consumed, so a caller loops on them until they return false. The trim helpers change a
 * StringBuilder in place; GetBlock uses them to strip the block characters and outer whitespace.
 * ECADImportOption, SelectionListItem and ECADImportStatus are plain holders for import settings,
 * list choices and progress text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Zaldazo.Utilities.ECAD
{
    /// <summary>
    /// Utility class to help in the parsing of file strings
    /// </summary>
    public static class FileParsingHelper
    {
        #region private constants

        // defaults for language settings

        /// <summary>
        /// Space is whitespace
        /// </summary>
        private const char SPACE = ' ';


        /// <summary>
        /// Escape character inside a group
        /// </summary>
        private const char ESCAPE = '\\';

        #endregion

        /// <summary>
        /// Get a block element. Block is recognized by a tag, or if a blank tag, a block start.
        /// A block start is only recognized after whitespace. For instance,
        /// if blockStart is '{') and the tag is blank,
        ///   "RULES { USE_VIA hello }" is valid
        ///   "RULES{ USE_VIA hello }" is not.
        /// Block is terminated by a balanced end block disregarding block type.
        /// eg RULES { USE_VIA hello_(hello) } -- or RULES ( NAME hello
        /// Groups are syntax comprised of start and end characters that do not recognize other block syntax
        /// until the end character is reached.
        /// The entire block is also the value, including the tag, if the tag is specified, block start and block end characters.
        /// returns the block result, and the new start location.
        /// </summary>
        /// <param name="source">
        ///     The source to extract tagged block from
        /// </param>
        /// <param name="start">
        ///     the start index to process source.  
        /// </param>
        /// <param name="result">
        ///     The tagged block.
        /// </param>
        /// <param name="remove">
        ///   if true, removes the block start and end chars, and all whitespace
        /// </param>
        /// <param name="removeTag">
        ///     if true, removes the tag.
        /// </param>
        /// <param name="group">
        ///     like a parenthesis that contains tags that do not terminate other block syntax until the group is ended.
        /// </param>
        /// <returns>
        ///     true if found, false otherwise.  If found, start will contain the suffix,or index past the end block, if it was found.
        /// </returns>
        public static bool GetBlock(string source, ref int start, out string result, string tag, bool remove, bool removeTag, string group, string blockStart, string blockEnd)
        {
            // Passes only the first character of group and moves the arguments into the other
            // overload's order, so group must be non-empty or indexing it throws. blockStart and
            // blockEnd are paired by position: the nth start character is closed by the nth end
            // character.
            return GetBlock(source, ref start, out result, tag, blockStart, blockEnd, group[0], remove, removeTag);
        }

        /// <summary>
        /// Works in three steps. It finds the tag, steps back to the block-start character in front
        /// of it, then copies forward while counting nesting until the count returns to zero; block
        /// characters inside a group are not counted. A blank source, a missing tag and an unclosed
        /// block all return false with result empty and start unchanged. On success start points
        /// just past the block end.
        /// </summary>
        public static bool GetBlock(string source, ref int start, out string result, string tag,  string blockStart, string blockEnd, char group, bool remove, bool removeTag)
        {
            result = "";
            if (string.IsNullOrWhiteSpace(source))
            {
                return false;
            }
            // Both sets are upper-cased so the tests below, which upper-case each source
            // character, match letters in either case. The first pair stays the default when the
            // backward scan accepts a tag without meeting a block-start character.
            char[] bstart = blockStart.ToUpper().ToCharArray();
            char[] bend = blockEnd.ToUpper().ToCharArray();
            char blockstart = bstart.First();
            char blockend = bend.First();            
            int idx = -1;
            int strStart = start;

            // A null or all-whitespace tag selects the untagged mode, which searches for a
            // block-start character instead.
            tag = tag == null ? "" : tag.Trim();

            // try to extract tag from source
            if (tag != "")
            {
                // Each pass searches from strStart without regard to case for the tag followed by
                // space, CR, tab, any block-start char or any block-end char. The forms are tried
                // in that fixed order, and the first form found anywhere wins even if a later form
                // occurs earlier in the text. E.g. with tag RULES and source (RULES( A ) (RULES
                // B), the match RULES-plus-space at index 13 is taken over RULES( at index 1.
                while (strStart < source.Length)
                {
                    // tag recognition is not recognized -- just searched for.  This allows extraction of blocks tagged within other block tags.
                    // like %teardrop% { ... } vs teardrop { ... }
                    idx = source.IndexOf(tag + ' ', strStart, StringComparison.OrdinalIgnoreCase);
                    if (idx < 0)
                    {
                        idx = source.IndexOf(tag + '\r', strStart, StringComparison.OrdinalIgnoreCase);
                    }
                    if (idx < 0)
                    {
                        idx = source.IndexOf(tag + '\t', strStart, StringComparison.OrdinalIgnoreCase);
                    }
                    if (idx < 0)
                    {
                        foreach (char c in blockStart)
                        {
                            idx = source.IndexOf(tag+c, strStart,  StringComparison.OrdinalIgnoreCase);
                            if (idx >= 0)
                            {
                                break;
                            }
                        }
                    }
                    if (idx < 0)
                    {
                        foreach (char c in blockEnd)
                        {
                            idx = source.IndexOf(tag+c, strStart, StringComparison.OrdinalIgnoreCase);
                            if (idx >= 0)
                            {
                                break;
                            }
                        }
                    }
                    // tag not found
                    if (idx < 0)
                    {
                        break;
                    }
                    // the start of the tag.
                    strStart = idx;
                    // a tag at the very start has no block start in front of it: search on past it
                    if (idx == 0)
                    {
                        strStart = tag.Length;
                        idx = -1;
                        continue;
                    }
                    
                    // if the tag begins with a tag delimiter, then it is tagged block
                    while (--idx >= 0)
                    {
                        // Walks backward from the character before the tag, skipping whitespace. A
                        // block-start char there accepts the tag and picks its closer; any other
                        // character, or only whitespace back to index 0, rejects this occurrence,
                        // and the outer loop searches again from past the tag.
                        char c = char.ToUpper(source[idx]);
                        // if the begin block or end block chars are found, the must have them contiguious
                        if (bstart.Any(ch => ch == c))
                        {
                            // ok
                            blockstart = c;
                            // Array.IndexOf gives the found char's position in the start set, and
                            // the same position in the end set gives its closer; e.g. start "({"
                            // and end ")}" map '{' to '}'.
                            blockend = bend[Array.IndexOf(bstart, blockstart)];
                            break;
                        }
                        if (!char.IsWhiteSpace(c) || idx == 0)
                        {
                            // not found
                            strStart = strStart + tag.Length;
                            idx = -1;
                            break;
                        }
                    }
                    if (idx >= 0)
                    {
                        break;
                    }
                }
            }
            // if tag == ""
            else
            {
                // Untagged mode begins at the first block-start character at or after start.
                // IndexOfAny compares exactly against the upper-cased set, so here a lower-case
                // letter in the source does not count as a block start.
                idx = source.IndexOfAny(bstart, start);
                if (idx >= 0)
                {
                    blockstart = source[idx];
                    blockend = bend[Array.IndexOf(bstart, blockstart)];
                }
            }
            // tag or block start char not found.
            if (idx < 0)
            {
                return false;
            }
            StringBuilder rzBuilder = new StringBuilder();
            // Only the chosen pair is counted; other block characters are copied as plain text.
            // bGroupNested is true between one group character and the next, and while it is true
            // nesting is not counted.
            int nestedCount = 0;
            bool bGroupNested = false;
            // copy until block close is found
            while (idx < source.Length)
            {
                char c = source[idx];
                char uc = char.ToUpper(c);
                // Tabs become spaces before any test, so the result never contains a tab.
                if (c == '\t')
                {
                    c = SPACE;
                }
                // The same group character both opens and closes a group, so groups cannot nest;
                // both group characters are kept in the result.
                if (!bGroupNested && uc == group)
                {
                    rzBuilder.Append(c);
                    idx++;
                    bGroupNested = true;
                }
                else if (bGroupNested && uc == group)
                {
                    rzBuilder.Append(c);
                    idx++;
                    bGroupNested = false;
                }
                else if (bGroupNested)
                {
                    // handle \r & \n & \\
                    if (uc == ESCAPE)
                    {
                        // Inside a group, a backslash followed by r or n in either case becomes
                        // one space and both characters are consumed. Any other backslash is kept
                        // together with the character after it, so an escaped group character does
                        // not end the group. E.g. the four characters a, backslash, n, b become "a
                        // b".
                        if (char.ToLower(source[idx + 1]) == 'r' || char.ToLower(source[idx + 1]) == 'n')
                        {
                            c = SPACE;
                            idx++;
                        }
                        else
                        {
                            // add the \
                            rzBuilder.Append(c);

                            // handle doubled slash
                            c = source[idx + 1];
                            idx++;
                        }
                    }
                    rzBuilder.Append(c);
                    idx++;
                }
                else
                {
                    // handle case where block start and end are the same character
                    if (uc == blockstart)
                    {
                        nestedCount++;                       
                    }
                    if (uc == blockend)
                    {
                        nestedCount--;
                    }
                    // Whitespace is dropped only while the count is zero, which affects only the
                    // first copied character; every character inside the block is kept.
                    if (nestedCount > 0 || !char.IsWhiteSpace(uc))
                    {
                        rzBuilder.Append(c);
                    }
                    idx++;
                    // block close was found.
                    if (nestedCount == 0)
                    {
                        // The loop stops after any character that leaves the count at zero. When
                        // copying starts on the block-start char it therefore ends on the matching
                        // end char, and idx then points just past it.
                        break;
                    }
                }
            }

            if (nestedCount > 0)
            {
                // end block not found
                return false;
            }

            // Example: source X ( RULES ( A ) ), tag RULES, blocks '(' and ')'. Copying starts at
            // the '(' at index 2 and gives ( RULES ( A ) ), with start set to 17. With remove, one
            // block char is cut from each end and Trim then leaves RULES ( A ).
            if (removeTag || remove)
            {
                // trim off the block start and end
                TrimLeadingAndTrailing(rzBuilder, new char[] { blockstart }, new char[] { blockend }, true, false);
            }

            // all blocks begin with a tag
            if (tag != "")
            {
                // The tag's length is cut from the front of the builder once the whitespace left
                // behind the removed block char is trimmed, so the tag starts the builder.
                if (removeTag == true)
                {
                    Trim(rzBuilder);
                    rzBuilder.Remove(0, tag.Length);
                }
            }
            Trim(rzBuilder);
            result = rzBuilder.ToString();
            // start moves past the block end, so the next call with the same tag finds the
            // following block.
            start = idx;

            return true;
        }

        /// <summary>
        /// Remove leading and trailing characters from builder.
        /// If all is true, characters will be removed until no matches are found.  Otherwise at most one character will be removed at each end.
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="leading"></param>
        /// <param name="trailing"></param>
        public static void TrimLeadingAndTrailing(StringBuilder builder, char[] leading, char[] trailing, bool compareNoCase, bool all)
        {
            // The two ends are trimmed independently with separate sets; e.g. leading '(' and
            // trailing ')' with all false turn ((a)) into (a).
            TrimLeading(builder, leading, compareNoCase, all);
            TrimTrailing(builder, trailing, compareNoCase, all);
        }
        public static void TrimLeading(StringBuilder builder, char[] leading, bool compareNoCase, bool all)
        {
            // sub must be capitalized for this to work
            if (compareNoCase)
            {
                // Upper-casing the set here and each builder char below makes the match ignore
                // case; e.g. set 'a' removes a leading 'A'.
                leading = leading.Select(c => char.ToUpper(c)).ToArray();
            }
            int begin = 0;
            // don't include the block end char
            while (builder.Length > 0 && begin <= builder.Length - 1)
            {
                char c = compareNoCase ? char.ToUpper(builder[begin]) : builder[begin];
                if (!leading.Any(ch => ch == c))
                {
                    break;
                }
                begin++;
                if (!all)
                {
                    break;
                }
            }
            if (begin > 0)
            {
                // Removal happens once after counting, so the scan above always indexes the
                // unchanged builder.
                builder.Remove(0, begin);
            }
        }

        public static void TrimTrailing(StringBuilder builder, char[] trailing, bool compareNoCase, bool all)
        {
            // sub must be capitalized for this to work
            if (compareNoCase)
            {
                trailing = trailing.Select(c => char.ToUpper(c)).ToArray();
            }           
            int end = 0;
            // end counts matches back from the last character. The condition stops at the front,
            // so with all true a builder made only of trailing chars is emptied.
            while (builder.Length > 0 && builder.Length - end - 1 >= 0)
            {
                // trimming chars from the end -- don't include the block start char
                char c = compareNoCase ? char.ToUpper(builder[builder.Length - end - 1]) : builder[builder.Length - end - 1];
                if (!trailing.Any(ch => ch == c))
                {
                    break;
                }
                end++;
                if (!all)
                {
                    break;
                }
            }
            if (end > 0)
            {
                // Shortening Length drops all counted characters from the end in one step.
                builder.Length -= end;                
            }
        }

        /// <summary>
        /// Strips whitespace as char.IsWhiteSpace defines it, which includes CR, LF and tab, first
        /// from the front and then from the back; an all-whitespace builder ends empty.
        /// </summary>
        public static void Trim(StringBuilder builder)
        {
            // leading whitespace
            int begin = 0;
            while (builder.Length > 0 && begin <= builder.Length - 1 && char.IsWhiteSpace(builder[begin]))
            {
                begin++;
            }
            if (begin > 0)
            {
                builder.Remove(0, begin);
            }
            begin = 0;
            while (builder.Length > 0 && builder.Length - begin - 1 >= 0 && char.IsWhiteSpace(builder[builder.Length - begin - 1]))
            {
                begin++;
            }
            if (begin > 0)
            {
                builder.Length -= begin;
            }
        }

        /// <summary>
        ///   Removes all of the given characters
        /// </summary>
        /// <param name="source"></param>
        /// <param name="chars"></param>
        /// <returns></returns>
        public static string RemoveChars(string source, IEnumerable<char> chars)
        {
            StringBuilder rz = new StringBuilder(source);
            char[] rm = chars.ToArray();
            for (int i = 0; i < rz.Length; i++)
            {
                if (rm.Contains(rz[i]))
                {
                    // Decrementing i after a removal rechecks the character that moved into
                    // position i, so runs are removed whole; e.g. "a,,b" with ',' gives "ab".
                    rz.Remove(i--, 1);
                }
            }
            return rz.ToString();
        }

        public static string RemoveLeadChars(string s, string rc)
        {
            StringBuilder builder = new StringBuilder(s);
            char[] del = rc.ToCharArray();
            // Trims every character of rc repeatedly from both ends, comparing case exactly, while
            // characters in the middle stay; e.g. ("--ab-", "-") gives "ab".
            TrimLeadingAndTrailing(builder, del, del, false, true);
            return builder.ToString();
        }

        /// <summary>
        /// Removes every char.IsControl character, which includes CR, LF and tab, so a multi-line
        /// string comes back as one line.
        /// </summary>
        public static string RemoveControlChars(string source)
        {
            StringBuilder rz = new StringBuilder(source);
            for (int i = 0; i < rz.Length; i++)
            {
                if (char.IsControl(rz[i]))
                {
                    rz.Remove(i--, 1);
                }
            }
            return rz.ToString();
        }

        /// <summary>
        /// Returns the index of the last non-whitespace character at or before startpos, or -1 if
        /// there is none; startpos must be below str.Length. E.g. (4, "ab   ") returns 1.
        /// </summary>
        public static int ReverseFindNonWhite(int startpos, string str)
        {
            while (startpos >= 0)
            {
                if (!char.IsWhiteSpace(str[startpos]))
                {
                    break;
                }
                startpos--;
            }
            return startpos;
        }

        /// <param name="allowBlank">
        ///     allow a blank line to be returned as a valid
        /// </param>
        /// <param name="trim">
        ///     if true trailing and leading whitespace will be removed.
        /// </param>
        public static bool GetNextLine(ref int position, string section, out string result, bool allowBlank, bool trim, bool allowBlankLine )
        {
            result = String.Empty;

            if (string.IsNullOrWhiteSpace(section))
            {
                return false;
            }
            // A position equal to the section length means the section is used up; this is the
            // normal way a reading loop ends.
            if (position < 0 || position >= section.Length)
            {
                return false;
            }

            char chr;
            bool lineEndFound = false;
            bool lineEndR = false;
            bool lineEndN = false;

            int i = 0;
            // The line-end characters are added to result, and every CR or LF that follows
            // directly is consumed too, unless allowBlankLine stops after the first CR LF. The loop
            // stops at the first ordinary character after the line end, so i ends at the start of
            // the next line or at the length.
            for (i = position; i < section.Length; i++)
            {
                chr = section[i];
                if (chr == '\r' || chr == '\n')
                {
                    lineEndFound = true;
                    if (allowBlankLine)
                    {
                        lineEndR |= chr == '\r';
                        lineEndN |= chr == '\n';
                    }
                }
                else if (lineEndFound)
                {
                    break;
                }
                result = result + chr;

                if (lineEndR)
                {
                    if (lineEndN)
                    {
                        i++;
                        // moves beyond \r\n
                        break;
                    }
                }
            }
            if (trim)
            {
                // Trim also strips the collected CR and LF characters; without trim they stay in
                // result.
                result = result.Trim();
            }
            // E.g. A, B, CR, LF, CR, LF, C, D read from 0 gives "AB" with trim and position 6, so
            // the empty line is consumed together with the first line.
            position = i;
            // A false return still advances position. With trim, a caller looping until false
            // therefore stops at a whitespace-only line unless allowBlank is set.
            if (!allowBlank && string.IsNullOrEmpty(result))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        ///   Extract the specified parameter from the properties line.
        /// </summary>
        /// <param name="line"></param>
        /// <param name="param"></param>
        /// <param name="value"></param>
        /// <param name="toEnd"></param>
        /// <param name="escapeChars"></param>
        /// <param name="grouping"></param>
        /// <param name="separator"></param>
        /// escapes work inside a group
        /// <returns></returns>
        public static string DecodeParamLine(string line, int param, out string value, bool toEnd, string escapeChars, string grouping, string separator)
        {
            // Upper-casing first makes every returned key and value upper case. The separator,
            // grouping and escape sets are then compared against upper-cased characters.
            line = line.ToUpper();
            string key = string.Empty;

            char c;
            int idx = 0;
            bool group = false;
            bool delimiter = false;
            bool escape = false;
            bool last = false;

            // value is blank if the query param does not exist in the line
            // The key is always the first param. The key is the param identifier for layer and panel lines

            StringBuilder builder = new StringBuilder();
            // Fields are numbered from 0 and divided by separator runs outside a group; field 0
            // becomes the key and field param becomes the value.
            for (int i = 0; i < line.Length; i++)
            {   
                c = line[i];
                if (i == line.Length-1)
                {
                    last = true;                   
                }
                // if the char is an escape and the last char wasn't an escape.
                if (!last && !escape && escapeChars.Contains(c))
                {
                    // An escape character is dropped, and the next character is appended even if
                    // it is a grouping character, which then does not toggle the group. A
                    // separator outside a group still splits after an escape, and the final
                    // character is never treated as an escape.
                    escape = true;
                    continue;
                }
                if (grouping.Contains(c) && !escape)
                {
                    // Grouping characters toggle the group and are not copied, so separators
                    // between them stay inside the field.
                    group = !group;
                }

                // last char
                if (last)
                {
                    // The last character is kept unless it is a grouping or separator character; a
                    // closing group character there has already toggled the group above.
                    if (grouping.Contains(c) || separator.Contains(c))
                    {
                        break;
                    }
                    builder.Append(c);
                    break;
                }
                // delimiter must be bordered by a letter (intermittent delimiter only)
                if (separator.Contains(c) && delimiter == false && group == false)
                {
                    // Only a separator that does not follow another separator ends a field, so a
                    // run of separators counts as one. A separator at index 0 ends an empty field
                    // 0 and so leaves the key empty.
                    if (idx == 0)
                    {
                        // The key is set only here, so a line with no separator outside a group
                        // returns an empty key even though its whole text is field 0.
                        key = builder.ToString();
                    }
                    if (param == idx)
                    {
                        if (toEnd)
                        {
                            // With toEnd the raw rest of the line, from this separator on, is
                            // appended to the field; e.g. "A B C D" with separator ' ' and param 1
                            // gives "B C D".
                            builder = builder.Append(line.Substring(i));
                        }
                        break;
                    }
                    builder.Clear();
                    idx++;
                    delimiter = true;
                    continue;
                }
                // if delimiter and last delim, skip
                if (!separator.Contains(c) || group || !delimiter)
                {
                    // if not a char
                    if (!separator.Contains(c))
                    {
                        // Any non-separator character ends a separator run, so the next separator
                        // closes a field again.
                        delimiter = false;
                    }
                    if (!grouping.Contains(c) || escape)
                    {
                        builder.Append(c);
                    }
                    escape = false;
                }
            }
            // E.g. LAYER 3 "top side" with separator ' ', grouping '"' and param 2 gives key LAYER
            // and value TOP SIDE. A param beyond the last field leaves value empty.
            value = idx == param ? builder.ToString().Trim() : String.Empty;
            key = key.Trim();

            return key;
        }
    }

    /// <summary>
    /// Represents an option that should be replaced during the import process
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof(System.Collections.Generic.List<object>))]
    [System.Runtime.Serialization.DataContract(Name = "ECADImportOption", IsReference = true)]
    [System.Runtime.Serialization.KnownType(typeof(SelectionListItem))]
    [System.Runtime.Serialization.KnownType(typeof(Zaldazo.Utilities.ECAD.ECADImportOptionEditType))]
    public class ECADImportOption
    {
        #region private fields

        /// <summary>
        /// Only this field, ID and Name are data members, and the KnownType attributes let val hold
        /// a List&lt;object&gt;, a SelectionListItem or an ECADImportOptionEditType when
        /// serialized. DataContractSerializer builds objects without running constructors or field
        /// initializers, so after deserialization selectionListItems is null and editType holds the
        /// enum's zero value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private object val = null;

        /// <summary>
        /// Field corresponding to EditType property.
        /// </summary>
        private ECADImportOptionEditType editType = ECADImportOptionEditType.String;

        /// <summary>
        /// Field corresponding to SelectionListItems property.
        /// </summary>
        private List<SelectionListItem> selectionListItems = new List<SelectionListItem>();

        #endregion

        #region public properties


        /// <summary>
        /// Gets or sets the ID for the option
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string ID { get; set; }


        /// <summary>
        /// Gets or sets the name for the option
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public string Name { get; set; }


        /// <summary>
        /// Gets or sets the help info for the option
        /// </summary>
        public string HelpString { get; set; }


        /// <summary>
        /// Gets or sets the EditType for the option
        /// </summary>
        public ECADImportOptionEditType EditType
        {
            get
            {
                return this.editType;
            }
            set
            {
                this.editType = value;
            }
        }


        /// <summary>
        /// During import settings, the import page may have to display a list of optional
        /// values for a setting. If the EditType of this setting is list, then 
        /// this array must be supplied.
        /// </summary>
        /// <remarks>
        /// The only restriction on the object type of each SelectionListItem is that
        /// the object type must be the same for the key of all SelectionListItem.
        /// </remarks>
        public List<SelectionListItem> SelectionListItems
        {
            get
            {
                return this.selectionListItems;
            }

            // Stores the given list reference itself, so later changes to the caller's list show
            // here; null is accepted.
            set
            {
                this.selectionListItems = value;
            }
        }

        /// <summary>          
        /// Gets or sets the value that this option will be replaced with 
        /// during the import
        /// </summary>
        public object Value
        {
            get
            {
                return this.val;
            }
            set
            {
                this.val = value;
            }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public ECADImportOption()
        {
            return;
        }

        #endregion
    }

    /// <summary>
      /// A SelectionListItem is used to hold one possible value in a 
      /// list of values that can be selected by edit types that are
      /// SelectionList type
      /// </summary>
      /// <remarks>
      /// During import settings, the import page may have to display a list of optional
      /// values for a setting. An array of this object is put together that will be 
      /// used to display this list
      /// </remarks>
    public class SelectionListItem
    {

        #region public properties
        /// <summary>
        /// Gets or sets a key value for one optional value in the list
        /// </summary>
        /// <remarks>
        /// The key value holds the same object type for all key values in the
        /// SelectionListItems array. During import, options that have optional
        /// values in the list will be replaced with a key value.
        /// </remarks>
        public object Key { get; set; }


        /// <summary>
        /// Gets or sets the string that will be displayed for the value
        /// </summary>
        public string Value { get; set; }
        #endregion

        #region public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public SelectionListItem()
        {
            return;
        }

        #endregion
    }

    /// <summary>
    /// this class is used during ECAD import to show the user that we are up and running.
    /// </summary>
    public class ECADImportStatus
    {
        /// <summary>
        /// The Caption is the highlighted operation. 
        /// Example: "Updating Layer 2"
        /// </summary>
        public string Caption { get; set; }

        /// <summary>
        /// The Title is where additional information resides. An example may be 
        /// a value.
        /// Example: "Assigning layer type: solder_mask";
        /// </summary>
        public string Title { get; set; }
    }
}
