/*
 * Fires a callback at a wall-clock time computed from its settings: a weekday plus hour and
 * minute, an hour and minute each day, or one exact date and time. Callers set Frequency and the
 * time fields, subscribe to OnScheduledEvent, then call Start, which works out the milliseconds
 * until the next occurrence and arms a System.Timers.Timer. When it elapses the timer is dropped
 * and subscribers receive this instance's EventId; a one-time event still in the future after the
 * timer's maximum wait is re-armed instead. syncLock guards the timer field between Start, Stop
 * and the elapsed handler, which runs on a thread-pool thread.
 */
using System;
using System.Timers;
using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities
{
    class EventScheduler
    {
        /// <summary>
        /// Handlers receive the EventId of the scheduler that fired, so one handler can serve
        /// several schedulers.
        /// </summary>
        public delegate void ScheduledEvent(long eventId);

        public enum FrequencyType{
                    Weekly = 0,
                    Daily = 1,
                    OneTime = 2
                };

        /// <summary>
        /// Non-null only while a wait is armed; each Start replaces it with a new Timer.
        /// </summary>
        private System.Timers.Timer syncTimer;
        /// <summary>
        /// Shared by all instances; idLock makes the increment atomic so each scheduler gets a
        /// distinct EventId, the first being 1.
        /// </summary>
        private static object idLock = new object();
        private static long idCounter = 0;
        private long eventId;
        private event ScheduledEvent scheduledEvent = null;        

        private static long GetNextID()
        {
            long id;
            lock (idLock)
            {
                idCounter++;
                id = idCounter;
            }
            return id;
        }
        public long EventId { get { return eventId; } }

        /// <summary>
        /// Add and remove use a compare-exchange loop: read the current delegate list, build the
        /// combined or reduced list, and store it only if no other thread changed the field in
        /// between, retrying otherwise, so concurrent subscribers never lose each other's handlers
        /// and no lock is taken.
        /// </summary>
        public event ScheduledEvent OnScheduledEvent
        {
            add
            {
                ScheduledEvent compareHandler;
                ScheduledEvent origHandler;
                ScheduledEvent combinedHandler;

                do
                {
                    compareHandler = scheduledEvent;
                    combinedHandler = (ScheduledEvent)Delegate.Combine(compareHandler, value);

                    // CompareExchange returns what was in the field; if that differs from
                    // compareHandler another thread got there first and the loop retries with the
                    // fresh value.
                    origHandler = System.Threading.Interlocked.CompareExchange<ScheduledEvent>(ref scheduledEvent, combinedHandler, compareHandler);
                } while (origHandler != compareHandler);
            }
            remove
            {
                ScheduledEvent compareHandler;
                ScheduledEvent origHandler;
                ScheduledEvent removedHandler;

                do
                {
                    compareHandler = scheduledEvent;
                    removedHandler = (ScheduledEvent)Delegate.Remove(compareHandler, value);

                    origHandler = System.Threading.Interlocked.CompareExchange<ScheduledEvent>(ref scheduledEvent, removedHandler, compareHandler);
                } while (origHandler != compareHandler);
            }
        }
        private object syncLock = new object();

        private FrequencyType frequency;
        private int month;
        private int year;
        private int day;
        private DayOfWeek dayOfWeek;
        private int hour;
        private int minute;
        /// <summary>
        /// Case-insensitive; only Weekly, Daily and OneTime are accepted and anything else throws.
        /// </summary>
        public static FrequencyType StrToFrequencyType(string str)
        {
            FrequencyType type;
            if (string.Compare(str, "Weekly", true) == 0)
            {
                type = FrequencyType.Weekly;

            }
            else if (string.Compare(str, "Daily", true) == 0)
            {
                type = FrequencyType.Daily;
            }
            else if (string.Compare(str, "OneTime", true) == 0)
            {
                type = FrequencyType.OneTime;
            }
            else
            {
                throw new Exception("SyncScheduler.StrToFrequencyType invalid frequency type string: " + str + " valid values are Daily, Weekly, Monthly and Yearly");
            }
            return type;

        }
        /// <summary>
        /// Case-insensitive full English day names only; abbreviations such as "Mon" throw.
        /// </summary>
        public static DayOfWeek StrToDayOfWeek(string str)
        {
            DayOfWeek dayOfWeek;
            if (string.Compare(str, "Monday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Monday;
            }
            else if (string.Compare(str, "Tuesday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Tuesday;
            }
            else if (string.Compare(str, "Wednesday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Wednesday;
            }
            else if (string.Compare(str, "Thursday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Thursday;
            }
            else if (string.Compare(str, "Friday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Friday;
            }
            else if (string.Compare(str, "Saturday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Saturday;
            }
            else if (string.Compare(str, "Sunday", true) == 0)
            {
                dayOfWeek = DayOfWeek.Sunday;
            }
            else
            {
                throw new Exception("SyncScheduler.StrToDayOfWeek invalid day value: " + str);
            }
            return dayOfWeek;

        }
        public FrequencyType Frequency
        {
            get { return frequency; }
            set { frequency = value; }
        }
               
        /// <summary>
        /// Year is not range-checked and is used only by OneTime events, where an invalid date
        /// makes the DateTime constructor throw at Start.
        /// </summary>
        public int Year
        {
            get {return year; }
            set { year = value; }
        }
        /// <summary>
        /// Month and Hour setters throw outside 1-12 and 0-23 respectively.
        /// </summary>
        public int Month
        {
            get {return month;}
            set { if (value > 12 || value < 1)
                      throw new Exception("Month value out of range");
                  month = value;
                }
        }
        public int Day
        {
            get {return day;}
            set { if (day > 31 || day < 0)
                      throw new Exception("Day value is out of range");
                  day = value;
                }
        }
        public DayOfWeek DayOfWeek
        {
            get { return dayOfWeek; }
            set { dayOfWeek = value; }
        }
        public int Hour
        {
            get { return hour; }
            set { if (value > 23 || value < 0)
                      throw new Exception("Hour value out of range");
                  hour = value;
                }
        }
        public int Minute
        {
            get { return minute; }
            set { if (value > 60 || value < 0)
                      throw new Exception("Minute value out of range");
                  minute = value;
                }
        }

        /// <summary>
        /// Frequency, hour and minute keep their zero defaults (Weekly at 00:00), so an
        /// unconfigured instance runs on Monday at midnight.
        /// </summary>
        public EventScheduler()
        {
            dayOfWeek = DayOfWeek.Monday;    
            eventId = GetNextID();
        }
        /// <summary>
        /// Re-checks hour and minute because the weekly and daily calculations build a DateTime
        /// from them; a frequency outside the three members, such as a cast integer, throws.
        /// </summary>
        private double CalculateInterval()
        {
            if (hour < 0 || hour > 23) throw new Exception("Cannot calculate daily run interval, hour value out of range: " + hour);
            if (minute < 0 || minute > 59) throw new Exception("Cannot calculate daily run interval, minute value out of range: " + minute);
            double ms;
            switch (frequency)
            {

                case FrequencyType.Weekly:
                    ms = CalculateWeeklyMS();
                    break;
                case FrequencyType.Daily:
                    ms = CalculateDailyMS();
                    break;
                case FrequencyType.OneTime:
                    ms = CalculateOneTimeMS();
                    break;
                default:
                    throw new Exception("Invalid SyncFrequency property value");

            }
            return ms;
        }
        private double CalculateYearlyMS() { return -1; }
        private double CalculateMonthlyMS() { return -1; }
        /// <summary>
        /// Steps forward from today at hour:minute, at most six days, until the weekday matches; if
        /// that moment is not after now, the next week's occurrence is used. Example: now Wednesday
        /// 10:00 with target Monday 09:00 steps five days, 119 hours ahead or 428,400,000 ms;
        /// target Wednesday 09:00 needs no steps but is past, so 7 days are added, 167 hours ahead.
        /// </summary>
        private double CalculateWeeklyMS()
        {
            DateTime dateTimeNow = DateTime.Now;

            // starting at this year, this month, this day, get the runtime for the weekday specified
            DateTime next = new DateTime(dateTimeNow.Year, dateTimeNow.Month, dateTimeNow.Day, hour, minute, 0, 0);

            bool laterThisWeek = false;
            TimeSpan oneDay = new TimeSpan(1, 0, 0, 0, 0);
            while (next.DayOfWeek != dayOfWeek)
            {
                next += oneDay;
            }
            if (next > dateTimeNow) laterThisWeek = true;

            if (!laterThisWeek)
            {
                TimeSpan Week = new TimeSpan(7, 0, 0, 0, 0);
                next += Week;
            }

            TimeSpan timeDiff = next - dateTimeNow;
            double ms = timeDiff.TotalMilliseconds;
            return ms;

        }
        /// <summary>
        /// Uses today at hour:minute when that is strictly later than now, else the same time
        /// tomorrow. Example: now 14:30 with target 08:00 gives tomorrow 08:00, 17.5 hours or
        /// 63,000,000 ms; a target equal to now also moves to tomorrow.
        /// </summary>
        private double CalculateDailyMS()
        {
            bool laterToday = false;
            DateTime next;
            DateTime now = DateTime.Now;
            next = new DateTime(now.Year, now.Month, now.Day, hour, minute, 0, 0);
            
            if (next > now) laterToday = true;
            if (!laterToday)
            {
                TimeSpan oneDay = new TimeSpan(1, 0, 0, 0, 0);
                next += oneDay;
            }

            TimeSpan timeDiff = next - now;
            double ms = timeDiff.TotalMilliseconds;
            return ms;
        }
        /// <summary>
        /// Returns 0 for a moment at or before now, so Start arms no timer and the event does not
        /// fire. The DateTime constructor throws when year, month and day do not form a real date,
        /// such as day 31 in a 30-day month.
        /// </summary>
        private double CalculateOneTimeMS()
        {
            double ms = 0;
            DateTime now = DateTime.Now;
            DateTime eventDateTime = new DateTime(this.year, this.month, this.day, this.hour, this.minute, 0, 0);
            if (eventDateTime > now)
                ms = (eventDateTime - now).TotalMilliseconds;
            return ms;
        }
        public void Start()
        {
            // Stopping first keeps at most one armed timer per instance, so calling Start twice
            // does not double the callbacks.
            Stop();
            double ms;
            lock (syncLock)
            {
                ms = CalculateInterval();
                // Only a one-time event at or before now yields 0, which leaves the scheduler
                // idle.
                if (ms > 0)
                {
                    syncTimer = new System.Timers.Timer();
                    syncTimer.Elapsed += new ElapsedEventHandler(syncTimer_Elapsed);
                    // A timer waits at most Int32.MaxValue ms (about 24.8 days); a later event is waited for in steps
                    syncTimer.Interval = Math.Min(ms, Int32.MaxValue);
                    syncTimer.Start();

                }
            }

        }
        /// <summary>
        /// Does nothing when no timer is armed; dropping the reference means the next Start builds
        /// a fresh timer.
        /// </summary>
        public void Stop()
        {
            lock (syncLock)
            {
                if (syncTimer != null)
                {
                    syncTimer.Stop();
                    syncTimer = null;
                }
            }

        }
        public void syncTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps the auto-resetting timer from firing again on the old interval.
            // Weekly and Daily events are not re-armed here, so their next occurrence needs
            // another call to Start.
            Stop();
            // A one-time event further away than Int32.MaxValue ms still has time left after the
            // capped wait, so the rest is recomputed and armed. Example: an event 40 days out
            // waits about 24.8 days, then about 15.2 more, before subscribers run.
            if (frequency == FrequencyType.OneTime && CalculateOneTimeMS() > 0)
            {
                Start();
                return;
            }
            // Handlers run on the timer's thread-pool thread in the order they subscribed.
            scheduledEvent(eventId);
        }




    }
}
