/*
 * Converts between local and UTC time, parses and writes ISO-style timestamps, builds AIS_TO_DATE
 * text for SQL, and turns relative date choices into start and end pairs for report filters. All
 * members are static except the small DateTimeRange holder, and no state is shared between calls.
 * GetDateTimeRangeForRelativeSelection is the entry point for filters: it dispatches a
 * RelativeDateSelections value to one builder, and each builder reads DateTime.Now itself.
 * Calendar ranges such as Today or ThisMonth run from one local midnight to the next. The LastX
 * ranges run from a computed point in the past up to the moment of the call.
 */
using System;
using System.Globalization;

using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities
{
    public class AisDateTime
    {
        internal enum TIME_ZONE_ID
        {
            UNKNOWN = 0,
            STANDARD,
            DAYLIGHT,
            INVALID = -1
        }
        public AisDateTime()
        {
        }

        //Use this to convert local time to GMT time
        public static System.DateTime ToGmtTime(System.DateTime local)
        {
            // DateTime.ToUniversalTime treats an Unspecified kind as local and returns a value
            // already marked Utc unchanged.
            return local.ToUniversalTime();
        }

        //Use this to convert gmt time to local time
        public static System.DateTime ToLocalTime(System.DateTime gm)
        {
            // DateTime.ToLocalTime treats an Unspecified kind as UTC and returns a value already
            // marked Local unchanged.
            return gm.ToLocalTime();
        }

        /// <summary>
        /// Converts a string formatted in ISO format to a valid date.
        /// Accepts either UTC or local ISO string format.
        /// </summary>
        public static System.DateTime DateFromISOTime(string isoDate)
        {
            System.DateTime dt = new System.DateTime();
            // The result starts as the current local time and stays that way when the string is
            // empty or cannot be parsed, so callers get the current time instead of an exception.
            dt = System.DateTime.Now;
            // Both patterns require an explicit offset. The first also requires exactly two
            // fractional-second digits, so a value such as 21:57:08.863, with three digits, fits
            // neither pattern and ends in the logged failure.
            string[] formats = new[]{
              "yyyy-MM-ddTHH:mm:ss.ffzzz", // Like 2011-08-14T21:57:08.86-07:00 - or 2011-08-14T21:57:08.86+07:00 - UTC string format
              "yyyy-MM-ddTHH:mm:sszzz" // Like 2011-08-14T21:57:08-07:00 - or 2011-08-14T21:57:08+07:00 - local string format
          };
            if (isoDate.Length > 0)
            {
                try
                {
                    // With DateTimeStyles.None and an offset in the text, ParseExact converts the
                    // instant to local time and returns a Local-kind value. For example,
                    // 21:57:08-07:00 read on a machine at +01:00 comes back as 05:57:08 on the
                    // next day.
                    dt = System.DateTime.ParseExact(isoDate, formats, CultureInfo.CurrentCulture, DateTimeStyles.None);
                }
                catch (Exception ex)
                {
                    // Both the rejected text and the exception are logged, and the method then
                    // returns the fallback time.
                    Zaldazo.Utilities.Logging.AppLog.Warn("AisDateTime could not parse dateTime: " + isoDate);
                    Zaldazo.Utilities.Logging.AppLog.Error(ex);
                }
            }

            return dt;
        }

        /// <summary>
        /// Formats a date in ISO format. yyyy-MM-ddTHH:mm:ss.ffzzz
        /// </summary>
        /// <param name="date">The AIS DateTime object (local time)</param>
        /// <param name="gm"></param>
        /// <remarks>This is a helper function. Returns the date in UTC when gm is set</remarks>
        public static string FormatISOTime(System.DateTime date, bool gm)
        {
            // When gm is true, the value is shifted to UTC and written with a literal zero offset
            // instead of zzz, because zzz prints the machine's local offset whatever the value's
            // Kind is.
            if (gm)
            {
                System.DateTime dt = date;
                {
                    dt = date.ToUniversalTime();
                }
                return dt.ToString("yyyy-MM-ddTHH:mm:ss.ff-00:00");
            }

            return FormatISOTime(date);
        }

        /// <summary>
        /// Formats a date in ISO format: yyyy-MM-ddTHH:mm:ss.ffzzz
        /// </summary>
        /// <param name="dateTime">The AIS DateTime object (local time)</param>
        /// <remarks>This is a helper function.</remarks>
        public static string FormatISOTime(System.DateTime dateTime)
        {
            // zzz writes the machine's current UTC offset, so a local time on a machine at -07:00
            // ends in -07:00; with two fractional digits the output matches the first pattern
            // DateFromISOTime accepts.
            return dateTime.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz");
        }

        public static string ToSQLString()
        {
            // Uses the current time and, like the one-argument overload below, converts it to UTC
            // before formatting.
            return ToSQLString(System.DateTime.Now, true);
        }

        public static string ToSQLString(System.DateTime date)
        {
            return ToSQLString(date, true);
        }

        /// <summary>
        /// This will format a given DateTime to be a SQL StandardFormat TimeStamp
        /// </summary>
        /// <param name="date"></param>
        /// <param name="gmt"></param>
        /// <returns></returns>
        public static string ToSQLString(System.DateTime date, bool gmt)
        {
            System.DateTime dt = System.DateTime.Now;
            if (date.Equals(null))
            {
                dt = new System.DateTime();
                dt = System.DateTime.Now;
            }
            else
                dt = date;

            // convert to GMT if requested.
            if (gmt)
                dt = AisDateTime.ToGmtTime(dt);

            // Writes month-day-year and then hour:minute:second with no zero padding, so 9:07:03
            // on the 5th of March becomes AIS_TO_DATE(3-5-yyyy 9:7:3) with the four-digit year.
            // Because the shorter overloads pass gmt as true, the hour they write is the UTC hour,
            // not the local one.
            return "AIS_TO_DATE(" + Convert.ToString(dt.Month) + "-" + Convert.ToString(dt.Day) + "-" + Convert.ToString(dt.Year)
                + " " + Convert.ToString(dt.Hour) + ":" + Convert.ToString(dt.Minute) + ":" + Convert.ToString(dt.Second) + ")";
        }

        private static string SpanIncluding(string source, string charSet)
        {
            string newWord = "";
            int sourceLength = source.Length;

            for (int i = 0; i < sourceLength; i++)
            {
                char[] theCharacter = new char[1];
                theCharacter[0] = source[i];

                if (charSet.IndexOfAny(theCharacter) != -1)
                    newWord += theCharacter[0];
            }

            return newWord;
        }

        /// <summary>
        /// Mutable start and end pair. The parameterless constructor leaves both ends at
        /// default(DateTime), that is DateTime.MinValue, which is what the Anytime and CustomRange
        /// selections return.
        /// </summary>
        public class DateTimeRange
        {
            private DateTime start;

            public DateTime Start
            {
                get { return start; }
                set { start = value; }
            }
            private DateTime end;

            public DateTime End
            {
                get { return end; }
                set { end = value; }
            }

            public DateTimeRange()
            {
            }

            public DateTimeRange(DateTime start, DateTime end)
            {
                this.start = start;
                this.end = end;
            }
        }

        /// <summary>
        /// Dispatches the selections that need no count. Anytime, CustomRange and any value without
        /// a case, including every LastX member, give a range whose two ends are both
        /// DateTime.MinValue.
        /// </summary>
        public static DateTimeRange GetDateTimeRangeForRelativeSelection(
            RelativeDateSelections relativeDateSelection)
        {
            switch (relativeDateSelection)
            {
                case RelativeDateSelections.Anytime:
                    return new DateTimeRange();
                case RelativeDateSelections.CustomRange:
                    return new DateTimeRange();
                case RelativeDateSelections.LastMonth:
                    return GetDateTimeRangeForLastMonth();
                case RelativeDateSelections.LastWeek:
                    return GetDateTimeRangeForLastWeek();
                case RelativeDateSelections.LastYear:
                    return GetDateTimeRangeForLastYear();
                case RelativeDateSelections.ThisMonth:
                    return GetDateTimeRangeForThisMonth();
                case RelativeDateSelections.ThisWeek:
                    return GetDateTimeRangeForThisWeek();
                case RelativeDateSelections.ThisYear:
                    return GetDateTimeRangeForThisYear();
                case RelativeDateSelections.Today:
                    return GetDateTimeRangeForToday();
                case RelativeDateSelections.Yesterday:
                    return GetDateTimeRangeForYesterday();
                case RelativeDateSelections.Last4Hours:
                    return GetDateTimeRangeForLast4Hours();
                case RelativeDateSelections.Last8Hours:
                    return GetDateTimeRangeForLast8Hours();
                case RelativeDateSelections.Last12Hours:
                    return GetDateTimeRangeForLast12Hours();
            }
            return new DateTimeRange();
        }

        /// <summary>
        /// Handles the LastX members, using spanUnits as the count, and passes every other
        /// selection to the overload above, where spanUnits is ignored. LastXWeeks with 2 goes back
        /// 14 days and LastXHours with 3 goes back three hours. A count of zero gives an almost
        /// empty range, and a negative count puts start after end.
        /// </summary>
        public static DateTimeRange GetDateTimeRangeForRelativeSelection(
            RelativeDateSelections relativeDateSelection,
            int spanUnits)
        {
            switch (relativeDateSelection)
            {
                case RelativeDateSelections.LastXYears:
                    return GetDateTimeRangeForLastXYears(spanUnits);
                case RelativeDateSelections.LastXMonths:
                    return GetDateTimeRangeForLastXMonths(spanUnits);
                case RelativeDateSelections.LastXWeeks:
                    return GetDateTimeRangeForLastXWeeks(spanUnits);
                case RelativeDateSelections.LastXDays:
                    return GetDateTimeRangeForLastXDays(spanUnits);
                case RelativeDateSelections.LastXHours:
                    return GetDateTimeRangeForLastXHours(spanUnits);
                case RelativeDateSelections.LastXMinutes:
                    return GetDateTimeRangeForLastXMinutes(spanUnits);
            }
            return GetDateTimeRangeForRelativeSelection(relativeDateSelection);
        }

        private static DateTimeRange GetDateTimeRangeForLastXYears(int spanUnits)
        {
            // DateTime.Now is read twice, so end can be a few ticks later than the moment start
            // was taken from. AddYears keeps the day of the month, except that 29 February becomes
            // 28 February in a non-leap target year.
            DateTime start = DateTime.Now.AddYears(-spanUnits);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLastXMonths(int spanUnits)
        {
            // AddMonths clamps to the last valid day, so going one month back from 31 March lands
            // on 28 or 29 February.
            DateTime start = DateTime.Now.AddMonths(-spanUnits);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLastXWeeks(int spanUnits)
        {
            DateTime start = DateTime.Now.AddDays(-(spanUnits * 7));
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLastXDays(int spanUnits)
        {
            DateTime start = DateTime.Now.AddDays(-spanUnits);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLastXHours(int spanUnits)
        {
            DateTime start = DateTime.Now.AddHours(-spanUnits);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLastXMinutes(int spanUnits)
        {
            DateTime start = DateTime.Now.AddMinutes(-spanUnits);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        /// <summary>
        /// A fixed-length window that ends at the moment of the call and ignores day boundaries;
        /// the 8-hour and 4-hour versions below work the same way.
        /// </summary>
        private static DateTimeRange GetDateTimeRangeForLast12Hours()
        {
            DateTime start = DateTime.Now.AddHours(-12);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLast8Hours()
        {
            DateTime start = DateTime.Now.AddHours(-8);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        private static DateTimeRange GetDateTimeRangeForLast4Hours()
        {
            DateTime start = DateTime.Now.AddHours(-4);
            DateTime end = DateTime.Now;

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForYesterday()
        {
            System.DateTime date = System.DateTime.Now;
            var timeSpan = new System.TimeSpan(1, 0, 0, 0);
            date = date - timeSpan;
            // After one day is subtracted, the time is cut to midnight, and end is set one day
            // later, so the range runs from yesterday 00:00 to today 00:00.
            date = new System.DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            var end = new System.DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            end = end.AddDays(1);

            return new DateTimeRange(date, end);
        }

        public static DateTimeRange GetDateTimeRangeForToday()
        {
            System.DateTime date = System.DateTime.Now;
            var start = new System.DateTime(date.Year, date.Month, date.Day, 0, 0, 0);
            // Adding the day before truncating lets month and year roll over, so on 31 December
            // the end is 1 January of the next year.
            date = date.AddDays(1);
            var end = new System.DateTime(date.Year, date.Month, date.Day, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForLastWeek()
        {
            var timeSpan = new System.TimeSpan(7, 0, 0, 0);
            System.DateTime start = System.DateTime.Now - timeSpan;
            start = new System.DateTime(start.Year, start.Month, start.Day, 0, 0, 0);

            var timeSpan1 = new System.TimeSpan(1, 0, 0, 0);

            // The start has already gone back seven days and been cut to midnight; this loop steps
            // it back to a Sunday. Called on a Wednesday, it reaches the Sunday ten days earlier,
            // and the range ends seven days later at this week's Sunday 00:00. Called on a Sunday,
            // seven days back is already a Sunday, so the range runs from the previous Sunday to
            // today at 00:00.
            while (start.DayOfWeek != DayOfWeek.Sunday)
                start -= timeSpan1;

            var timeSpan7 = new System.TimeSpan(7, 0, 0, 0);
            var end = start + timeSpan7;
            end = new System.DateTime(end.Year, end.Month, end.Day, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForThisWeek()
        {
            var timeSpan1 = new System.TimeSpan(1, 0, 0, 0);
            System.DateTime start = System.DateTime.Now;

            // Steps back from the current moment to the latest Sunday, which is today when today
            // is Sunday, and keeps the time of day until the two truncations below. The week
            // therefore runs from Sunday 00:00 to the next Sunday 00:00, whatever the culture's
            // first day of the week is.
            while (start.DayOfWeek != DayOfWeek.Sunday)
                start -= timeSpan1;

            var timeSpan7 = new System.TimeSpan(7, 0, 0, 0);
            var end = start + timeSpan7;
            start = new System.DateTime(start.Year, start.Month, start.Day, 0, 0, 0);
            end = new System.DateTime(end.Year, end.Month, end.Day, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForLastMonth()
        {
            var timeSpan1 = new System.TimeSpan(1, 0, 0, 0);
            var todayDate = System.DateTime.Now;
            System.DateTime date = new System.DateTime(todayDate.Year, todayDate.Month, 1, 0, 0, 0);
            // Going one day back from the first of this month gives the last day of the previous
            // month, and the first of that month becomes start. Called on any day in March, start
            // is 1 February 00:00 and end is 1 March 00:00, as in ThisMonth.
            date = date - timeSpan1;
            var start = new System.DateTime(date.Year, date.Month, 1, 0, 0, 0);

            return new DateTimeRange(start, date + timeSpan1);
        }

        public static DateTimeRange GetDateTimeRangeForThisMonth()
        {
            System.DateTime end = System.DateTime.Now;
            var start = new System.DateTime(end.Year, end.Month, 1, 0, 0, 0);
            // AddMonths handles the December roll-over before the day is set to 1, so in December
            // the end is 1 January of the next year.
            end = end.AddMonths(1);
            end = new System.DateTime(end.Year, end.Month, 1, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForLastYear()
        {
            var todayDate = System.DateTime.Now;
            var end = new System.DateTime(todayDate.Year, 1, 1, 0, 0, 0);

            var start = new System.DateTime(end.Year - 1, 1, 1, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        public static DateTimeRange GetDateTimeRangeForThisYear()
        {
            System.DateTime start = System.DateTime.Now;

            start = new System.DateTime(start.Year, 1, 1, 0, 0, 0);

            var end = start.AddYears(1);
            end = new System.DateTime(end.Year, 1, 1, 0, 0, 0);

            return new DateTimeRange(start, end);
        }

        /// <summary>
        /// Returns the first date of the specified week number (ie 4 digit year and 2 digit week of year)
        /// </summary>
        /// <param name="year"></param>
        /// <param name="weekOfYear"></param>
        /// <returns></returns>
        public static DateTime GetFirstDateOfWeek(int year, int weekOfYear)
        {
            DateTime jan1 = new DateTime(year, 1, 1);
            // Weeks start on Monday, and week 1 is the week that holds the year's first Thursday.
            // daysOffset is Thursday (4) minus the weekday of 1 January (Sunday is 0). A Sunday 1
            // January gives offset 4 and a first Thursday on 5 January; a Friday 1 January gives
            // -1 and a Thursday on 31 December of the previous year.
            int daysOffset = (int)DayOfWeek.Thursday - (int)jan1.DayOfWeek;
            DateTime firstThursday = jan1.AddDays(daysOffset);

            System.Globalization.Calendar cal = System.Globalization.CultureInfo.CurrentCulture.Calendar;
            // When that Thursday falls in the previous year, GetWeekOfYear reports week 52 or 53
            // and nothing is subtracted. Otherwise it reports 1, and weekOfYear is lowered by one
            // so that week 1 means zero weeks after the first Thursday.
            int firstWeek = cal.GetWeekOfYear(firstThursday, System.Globalization.CalendarWeekRule.FirstFourDayWeek, DayOfWeek.Monday);

            int weekNum = weekOfYear;
            if (firstWeek <= 1)
            {
                weekNum -= 1;
            }
            // Moves back three days from the chosen Thursday to its Monday. With a Sunday 1
            // January and week 3, 5 January plus 14 days is 19 January, and minus 3 gives Monday
            // 16 January. With a Friday 1 January and week 1, 31 December plus 7 minus 3 gives
            // Monday 4 January.
            return firstThursday.AddDays(weekNum * 7).AddDays(-3);
        }

        public static DateTime GetFirstDateOfQuarter(int year, int quarter)
        {
            // Quarters 1 to 4 map to the first of January, April, July and October of year; any
            // other number returns the current date and time instead of raising an error.
            DateTime firstDayQuarter = System.DateTime.Now;

            switch (quarter)
            {
                case 1:
                    firstDayQuarter = new DateTime(year, 1, 1);
                    break;
                case 2:
                    firstDayQuarter = new DateTime(year, 4, 1);
                    break;
                case 3:
                    firstDayQuarter = new DateTime(year, 7, 1);
                    break;
                case 4:
                    firstDayQuarter = new DateTime(year, 10, 1);
                    break;
                default:
                    break;
            }

            return firstDayQuarter;
        }

        /// <summary>
        /// Only the overload that takes spanUnits handles the LastX members; it passes every other
        /// member on to the overload without a count.
        /// </summary>
        public enum RelativeDateSelections
        {
            Anytime,
            CustomRange,
            Yesterday,
            Today,
            LastWeek,
            ThisWeek,
            LastMonth,
            ThisMonth,
            LastYear,
            ThisYear,
            Last4Hours,
            Last8Hours,
            Last12Hours,
            LastXYears,
            LastXMonths,
            LastXWeeks,
            LastXDays,
            LastXHours,
            LastXMinutes
        }
    }

}
