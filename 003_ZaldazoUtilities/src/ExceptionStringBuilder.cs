/*
 * Turns an exception and its InnerException chain into one display string, with one section per
 * exception from outermost to innermost. Each section holds the message with its Source in
 * parentheses, then any data entries whose keys start with AdvancedInformation. It ends with a
 * program-location part holding the stack trace, split into client and server traces for
 * ZaldazoExceptionBase exceptions that carry a server trace. The localized flag picks headings
 * from Properties.Resources or from fixed English text.
 */
using System;
using System.Text;
using System.Collections;
using System.Linq;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// A set of utility functions to turn Exception objects into human-readable strings.
    /// </summary>
    public class ExceptionStringBuilder
    {
        /// <summary>
        /// Builds a string that contains an exception message suitable to the UI.
        /// If the exception is a compound one, this routine builds a string that
        /// contains the messages of all the nested exceptions.
        /// </summary>
        /// <param name="ex">The exception to describe</param>
        /// <param name="localized">True if the messages should be localized</param>
        /// <returns></returns>
        public static string BuildExceptionMessage(Exception ex, bool localized = true)
        {
            StringBuilder sb = new StringBuilder();

            int i = 0;

            // Walks from ex inward through InnerException; a null ex yields an empty string.
            for (Exception curEx = ex; curEx != null; curEx = curEx.InnerException)
            {
                // Every section after the first opens with a dashed line and the
                // additional-information heading.
                if (i > 0)
                {
                    sb.Append(@"------------------------------");
                    sb.Append(Environment.NewLine);
                    sb.Append(localized ? Properties.Resources.AdditionalInfo : "ADDITIONAL INFORMATION:");
                    sb.Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                }

                // A blank message skips the message and source lines, but the section's data
                // entries and stack trace are still written.
                if (!string.IsNullOrWhiteSpace(curEx.Message))
                {
                    sb.Append(curEx.Message);
                    if (!string.IsNullOrWhiteSpace(curEx.Source))
                    {
                        sb.AppendFormat(" ({0})", curEx.Source);
                    }
                    sb.Append(Environment.NewLine);
                    sb.Append(Environment.NewLine);
                }

                bool hasExtra = false;
                // For an ZaldazoServerConvertedException the entries come from ServerData instead
                // of Data.
                foreach (DictionaryEntry de in (curEx is ZaldazoServerConvertedException) ?
                    ((ZaldazoServerConvertedException)curEx).ServerData : curEx.Data)
                {
                    // An entry counts only when its key is exactly a string and starts with
                    // AdvancedInformation. under a case-sensitive current-culture comparison, and
                    // its value's text is non-empty.
                    if (de.Key != null && de.Key.GetType() == typeof(string) && de.Value != null
                        && string.Compare((string)de.Key, 0, "AdvancedInformation.", 0, "AdvancedInformation.".Length,
                            false, System.Globalization.CultureInfo.CurrentCulture) == 0
                        && de.Value != null && de.Value.ToString().Length > 0)
                    {
                        if (hasExtra)
                        {
                            sb.Append(Environment.NewLine);
                            hasExtra = false;
                        }
                        // The prefix is cut from the key; e.g. key AdvancedInformation.Port with
                        // value 8080 is written as Port = 8080.
                        sb.AppendFormat("{0} = {1}", ((string)de.Key).Substring("AdvancedInformation.".Length), de.Value.ToString());
                        sb.Append(Environment.NewLine);
                    }
                }

                // An exception that was never thrown has no stack trace, so its section gets no
                // program-location part.
                if (!string.IsNullOrWhiteSpace(curEx.StackTrace))
                {
                    sb.Append(@"------------------------------");
                    sb.Append(Environment.NewLine);

                    // The client and server headings are used only when a server trace exists;
                    // otherwise the plain heading is formatted with an empty side label.
                    if ((curEx is ZaldazoExceptionBase)
                        && !string.IsNullOrWhiteSpace(((ZaldazoExceptionBase)curEx).ServerStackTrace))
                    {
                        sb.Append(String.Format(localized
                            ? Properties.Resources.CodeLocation
                            : "Program Location{0}:", localized
                                ? " " + Properties.Resources.ClientCodeLocation
                                : " (Client side)"));
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append(curEx.StackTrace);

                        if (!string.IsNullOrWhiteSpace(((ZaldazoExceptionBase)curEx).ServerStackTrace))
                        {
                            sb.Append(Environment.NewLine);
                            sb.Append(Environment.NewLine);
                            sb.Append(Environment.NewLine);
                            sb.Append(String.Format(localized
                                ? Properties.Resources.CodeLocation
                                : "Program Location{0}:", localized
                                    ? " " + Properties.Resources.ServerCodeLocation
                                    : " (Server side)"));
                            sb.Append(Environment.NewLine);
                            sb.Append(Environment.NewLine);
                            sb.Append(((ZaldazoExceptionBase)curEx).ServerStackTrace);
                        }
                    }
                    else
                    {
                        sb.Append(String.Format(localized
                            ? Properties.Resources.CodeLocation
                            : "Program Location{0}:", ""));
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append(curEx.StackTrace);
                    }
                }
                // Two line breaks end every section, whether or not anything else was written in
                // it.
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);

                ++i;
            }
            return sb.ToString();
        }
    }
}
