/*
 * Unit tests for the utility helpers: scheduling, CamxHelper messages, unit conversion, natural
 * sorting, id creation, plane geometry, string and loose-data conversion, parameter XML, LINQ and
 * predicate helpers, cloneable and observable collections, type binding, versions, dates and
 * stopwatches. Each test calls the helpers directly and checks worked values, many of them
 * supplied as InlineData rows. Two tests touch shared state: ConvertsLooseData switches the thread
 * culture and restores it in a finally block, and the stopwatch test uses static named and default
 * watches.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows;
using Zaldazo.Utilities;
using Zaldazo.Utilities.LINQtoEF;
using Xunit;

namespace CalroTixxTend.Tests
{
    public class HelperTests
    {
        [Fact]
        public void AOneTimeEventMoreThan25DaysAheadWaitsForItsTime()
        {
            // Forty days ahead is past the 25 days the test name gives as the limit, so the first
            // elapsed call must not raise the event.
            DateTime at = DateTime.Now.AddDays(40);
            var scheduler = new EventScheduler { Frequency = EventScheduler.FrequencyType.OneTime, Year = at.Year, Month = at.Month, Day = at.Day, Hour = at.Hour, Minute = at.Minute };
            bool raised = false;
            scheduler.OnScheduledEvent += eventId => raised = true;
            scheduler.Start();
            scheduler.syncTimer_Elapsed(null, null); // the timer's longest wait ends before the event's time
            Assert.False(raised);
            // The private syncTimer field is read through reflection; it must still hold a timer
            // after the early wake-up so the event can fire later.
            Assert.NotNull(typeof(EventScheduler).GetField("syncTimer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(scheduler));
            scheduler.Stop();
        }

        [Fact]
        public void TransferOutCarriesTheGivenTime() =>
            Assert.Contains("dateTime=\"2020-01-02T03:04:05\"", new CamxHelper().TransferOut("B1", "2020-01-02T03:04:05"));

        [Theory]
        [InlineData(1000, UnitType.MIL, UnitType.MM, 25.4)]
        [InlineData(25.4, UnitType.MM, UnitType.MIL, 1000)]
        [InlineData(1, UnitType.FT, UnitType.CM, 30.48)]
        [InlineData(2, UnitType.INCH, UnitType.MIL, 2000)]
        [InlineData(1, UnitType.M, UnitType.UM, 1000000)]
        public void ConvertsUnits(double value, UnitType from, UnitType to, double expected)
        {
            // The comparison is to six decimal places, which absorbs floating-point error: for
            // example, 1000 mil must give 25.4 mm and 1 ft must give 30.48 cm.
            Assert.Equal(expected, UnitsHelper.Convert(value, from, to), 6);
        }

        [Fact]
        public void NaturalSortPutsAPrefixBeforeItsExtensions()
        {
            var names = new List<string> { "Part10", "Part2", null, "Part", "Part1" };
            // The default comparer puts null first and a bare prefix before the names that extend
            // it; Part2 coming before Part10 shows that digit runs are compared as numbers.
            names.Sort(new NaturalSortComparer<string>());
            Assert.Equal(new[] { null, "Part", "Part1", "Part2", "Part10" }, names);
            names.RemoveAt(0);
            // The null is removed first, and with false the comparer gives the exact reverse of
            // the ascending order.
            names.Sort(new NaturalSortComparer<string>(false));
            Assert.Equal(new[] { "Part10", "Part2", "Part1", "Part" }, names);
        }

        [Theory]
        [InlineData(1)]
        [InlineData(5)]
        public void CreatesOneUniqueIdPerItem(int qty)
        {
            var ids = InventoryHelper.CreateUniqueIDs(qty);
            // Counting distinct ids shows there are no duplicates, and the plain count shows
            // exactly qty ids were made.
            Assert.Equal(qty, ids.Distinct().Count());
            Assert.Equal(qty, ids.Count);
        }

        [Fact]
        public void IdsStayUniqueAcrossCalls()
        {
            // There are 3000 ids from two batch calls and 1000 single calls, and all must differ,
            // so uniqueness must hold between calls as well as within a batch.
            var ids = InventoryHelper.CreateUniqueIDs(1000).Concat(InventoryHelper.CreateUniqueIDs(1000)).ToList();
            ids.AddRange(Enumerable.Range(0, 1000).Select(i => InventoryHelper.CreateUniqueID()));
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        /// <summary>
        /// The rows are: the crossing diagonals of a 4-by-4 square; two parallel segments 0.1
        /// apart; collinear segments that overlap from (1,1) to (2,2); and collinear segments with
        /// a gap between them.
        /// </summary>
        [Theory]
        [InlineData(0, 0, 4, 4, 0, 4, 4, 0, true)]
        [InlineData(0, 0, 0.4, 0.4, 0, 0.1, 0.3, 0.4, false)]
        [InlineData(0, 0, 2, 2, 1, 1, 3, 3, true)]
        [InlineData(0, 0, 1, 1, 2, 2, 3, 3, false)]
        public void FindsWhetherSegmentsIntersect(double x1, double y1, double x2, double y2,
            double x3, double y3, double x4, double y4, bool expected)
        {
            Assert.Equal(expected, GeoTrigHelper.LinesIntersect(new Point(x1, y1), new Point(x2, y2), new Point(x3, y3), new Point(x4, y4)));
        }

        [Fact]
        public void ComputesPlaneGeometry()
        {
            // A 3-4-5 triangle gives a distance of 5, and a rise of 1 over a run of 1 gives 45
            // degrees.
            Assert.Equal(5, GeoTrigHelper.Distance(new Point(0, 0), new Point(3, 4)));
            Assert.Equal(45, GeoTrigHelper.VAdjustedSlopeAngle(new Point(0, 0), new Point(1, 1)), 9);
            // The test expects this order (up the left side, across the top, then down) to count
            // as clockwise.
            Assert.True(GeoTrigHelper.IsClockwise(new List<Point> { new Point(0, 0), new Point(0, 1), new Point(1, 1), new Point(1, 0) }));
            // Moving the second argument from 0 to 1 to 2 gives two points, then one, then null
            // rather than an empty list.
            Assert.Equal(new[] { new Point(1, 0), new Point(-1, 0) }, GeoTrigHelper.LineCircleIntersection(0, 0, 1, 0, 0));
            Assert.Single(GeoTrigHelper.LineCircleIntersection(0, 1, 1, 0, 0));
            Assert.Null(GeoTrigHelper.LineCircleIntersection(0, 2, 1, 0, 0));
            // A negative angle wraps round, so -90 becomes 270.
            Assert.Equal(270, GeoTrigHelper.NormalizeAngle(-90));

            var a = new Point(0, 0);
            var b = new Point(4, 0);
            var hull = new List<Point> { a, b };
            // (2,3) is the farthest of the points from line a-b; (1,1) lies inside triangle
            // a,(2,3),b and is left out, while (0.5,2) lies outside it. The hull therefore gains
            // two points, inserted in order between a and b.
            GeoTrigHelper.FindHull(new List<Point> { new Point(2, 3), new Point(1, 1), new Point(0.5, 2) }, a, b, ref hull);
            Assert.Equal(new[] { a, new Point(0.5, 2), new Point(2, 3), b }, hull);
        }

        [Fact]
        public void TidiesStrings()
        {
            // Tabs expand to the next multiple of 4 columns, not to a fixed width: "ab" takes two
            // spaces to reach column 4; in the second string "a" takes three, and then "bc" takes
            // two to reach column 8.
            Assert.Equal("ab  c", "ab\tc".ReplaceTabWithSpaces(4));
            Assert.Equal("a   bc  d", "a\tbc\td".ReplaceTabWithSpaces(4));
            Assert.Null(((string)null).TrimEx());
            Assert.Equal("1b", "\u00c41\u0001b".GetASCIIOnlyString());
            Assert.Equal("R1a", "R-1 a".GetLetterAndDigitOnlyString());
            // The quoted field keeps its comma and loses its quotes, and the empty field between
            // the two commas is left out, giving three parts.
            Assert.Equal(new[] { "a", "b,c", "d" }, StringParser.Split("a,\"b,c\",,d", ','));
        }

        [Fact]
        public void ConvertsLooseData()
        {
            Assert.Equal(12, DataConvert.ToInt("12 pcs"));
            Assert.Equal(12, DataConvert.ToInt("12.5"));
            Assert.Equal(0, DataConvert.ToLong(DBNull.Value));
            Assert.Equal(1234.5, DataConvert.ToDouble("1,234.5"));
            Assert.True(DataConvert.ToBoolean("Yes"));
            Assert.False(DataConvert.ToBoolean("0"));
            // HexToBinary returns the bit string through its out parameter; parsed back in base 2
            // it must equal 0xA5, which is 165.
            Assert.True(DataConvert.HexToBinary("A5", out string bits));
            Assert.Equal(0xA5, Convert.ToInt32(bits, 2));
            // Enum names match without regard to case, and an unknown name gives null instead of
            // throwing.
            Assert.Equal(UnitType.MIL, DataConvert.ParseEnum(typeof(UnitType), "mil"));
            Assert.Null(DataConvert.ParseEnum(typeof(UnitType), "furlong"));
            Assert.Equal(UnitType.INCH, DataConvert.ToEnum<UnitType>(102));
            var table = new DataTable();
            table.Columns.Add("Units", typeof(string));
            table.Rows.Add("FT");
            // The row overload reads the named column's text and parses it as an enum name.
            Assert.Equal(UnitType.FT, DataConvert.ToEnum<UnitType>(table.Rows[0], "Units"));

            // de-DE writes a comma as the decimal separator, so these checks prove both methods
            // ignore the thread culture; the finally block restores the culture for whatever runs
            // next on this thread.
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.Equal("1234.5", 1234.5.ToEnUSString());
                Assert.Equal("0.25", 0.25.ToInvariantString());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void ParametersFromUnreadableTextStartEmpty()
        {
            // Text that cannot be read leaves the helper with no parameters, so the XML holds only
            // what Add and token supply.
            var parameters = new ParameterHelper("");
            parameters.Add("Qty", 5);
            parameters.token("t1");
            Assert.Equal("<Parameters token=\"t1\"><Parameter name=\"Qty\">5</Parameter></Parameters>", parameters.xml());
        }

        [Fact]
        public void QueriesCollections()
        {
            var names = new[] { "Reel", "reel", "Tray", "Tube" };
            // An empty sequence gives 0, where Enumerable.Max would throw.
            Assert.Equal(0, new string[0].MaxOrDefault(s => s.Length));
            Assert.Equal(16, names.SumOrDefault(s => s.Length));
            // Distinct by first character keeps the first item for each key: "Reel" and "reel"
            // differ in case so both stay, and "Tube" is dropped after "Tray".
            Assert.Equal(new[] { "Reel", "reel", "Tray" }, names.Distinct(s => s[0]).ToArray());
            // Four names give 3 entries, so the two names that differ only in case collapse into
            // one.
            Assert.Equal(3, LinqExtensions.ToHashSet(names, s => s, s => s.ToUpper()).Count);
            // Two names start with "T", yet the call still returns Tray, the first match, instead
            // of throwing as SingleOrDefault would; a null source gives null.
            Assert.Equal("Tray", names.TrySingleOrDefault(s => s.StartsWith("Tr")));
            Assert.Equal("Tray", names.TrySingleOrDefault(s => s.StartsWith("T")));
            Assert.Null(((string[])null).TrySingleOrDefault(s => true));

            // These overloads look for whole byte runs: {1,2} occurs at index 1 and again at 3, so
            // IndexOf gives the first place and Count gives 2; {2,5} never appears in that order.
            var source = new byte[] { 5, 1, 2, 1, 2 };
            Assert.True(source.StartsWith(new byte[] { 5, 1 }));
            Assert.True(source.EndsWith(new byte[] { 1, 2 }));
            Assert.Equal(1, source.IndexOf(new byte[] { 1, 2 }));
            Assert.False(source.Contains(new byte[] { 2, 5 }));
            Assert.Equal(2, source.Count(new byte[] { 1, 2 }));
        }

        [Fact]
        public void BuildsQueryPredicates()
        {
            // Enumerable.Range(-2, 10) gives -2 through 7.
            var values = Enumerable.Range(-2, 10).ToArray();
            // An Or chain starting from False keeps only the added conditions: above 5 or below 0.
            var outside = PredicateBuilder.False<int>().Or(x => x > 5).Or(x => x < 0).Compile();
            Assert.Equal(new[] { -2, -1, 6, 7 }, values.Where(outside).ToArray());
            // An And chain starts from True, and two Nots cancel out, leaving 1 to 5.
            var inside = PredicateBuilder.True<int>().And(x => x > 0).And(x => x < 6).Not().Not().Compile();
            Assert.Equal(new[] { 1, 2, 3, 4, 5 }, values.Where(inside).ToArray());

            var wanted = new[] { 1, 3, 4 };
            var inList = LINQtoEFExpressionHelper.BuildOrExpressionTree<int, int>(wanted, x => x * 1, 2).Compile();
            Assert.Equal(wanted, values.Where(inList).ToArray());
            // With the true flag the test is negated, so every value not in the list is kept.
            var notInList = LINQtoEFExpressionHelper.BuildOrExpressionTree<int, int>(wanted, x => x, 2, true).Compile();
            Assert.Equal(values.Except(wanted), values.Where(notInList));
            // An empty list gives an expression that matches no value at all.
            var none = LINQtoEFExpressionHelper.BuildOrExpressionTree<int, int>(new int[0], x => x).Compile();
            Assert.DoesNotContain(values, x => none(x));
        }

        [Fact]
        public void ClonesCollectionsItemByItem()
        {
            var first = new Notifications { DelaySeconds = 3 };
            var list = new CloneableList<Notifications> { first }.Clone();
            var dictionary = new CloneableDictionary<string, Notifications> { { "a", first } }.Clone();
            var set = new CloneableHashSet<Notifications> { first }.Clone();
            // Each clone must hold a new item with DelaySeconds still 3 and its own Sound object,
            // so no item is shared with the source.
            foreach (var copy in new[] { list[0], dictionary["a"], set.Single() })
            {
                Assert.NotSame(first, copy);
                Assert.Equal(3, copy.DelaySeconds);
                Assert.NotSame(first.Sound, copy.Sound);
            }
        }

        [Fact]
        public void AddsARangeWithOneReset()
        {
            var collection = new FastObservableCollection<int>(new[] { 9 });
            var events = new List<string>();
            collection.CollectionChanged += (s, e) => events.Add(e.Action.ToString());
            // AddRange and ClearAndAddRange each raise a single Reset, not one event per item,
            // which the two recorded Reset entries confirm.
            collection.AddRange(new[] { 1, 2, 3 });
            Assert.Equal(new[] { 9, 1, 2, 3 }, collection);
            collection.ClearAndAddRange(new[] { 4 });
            Assert.Equal(new[] { 4 }, collection);
            Assert.Equal(new[] { "Reset", "Reset" }, events);
        }

        [Fact]
        public void BindsTypesWhateverTheAssemblyVersion()
        {
            var binder = new VersionFreeBinder();
            Assert.Equal(typeof(ZaldazoVersion), binder.BindToType("Zaldazo.Utilities, Version=9.9.9.9, Culture=neutral", "Zaldazo.Utilities.ZaldazoVersion"));
            Assert.Null(binder.BindToType("No.Such.Assembly, Version=1.0.0.0", "Zaldazo.Utilities.ZaldazoVersion"));
        }

        [Fact]
        public void ComparesVersions()
        {
            // The string conversion compares parts as numbers, so 1.2.10 is newer than 1.2.9 even
            // though it sorts lower as text; a four-part string throws ArgumentException.
            ZaldazoVersion older = "1.2.9";
            ZaldazoVersion newer = "1.2.10";
            Assert.True(newer > older && older < newer && older <= newer && older != newer);
            Assert.True(new ZaldazoVersion(1, 2, 10) == newer);
            Assert.Equal("1.2.10", (string)newer);
            // The zero-padded database form loses the leading zeros of each part.
            Assert.Equal("4.1.3", ZaldazoVersion.Format4CharacterDBVersion("04.01.0003"));
            Assert.Throws<ArgumentException>(() => { ZaldazoVersion bad = "1.2.3.4"; });
            Assert.True(newer != null && !(newer == null));
            // Contains uses Equals, so a separate instance with the same parts is found.
            Assert.Contains(new ZaldazoVersion(1, 2, 10), new List<ZaldazoVersion> { newer });
        }

        [Fact]
        public void ReadsAndWritesDates()
        {
            // At offset -07:00, 21:57 on 14 August is 04:57 UTC on the 15th, and .86 seconds is
            // 860 milliseconds.
            var read = AisDateTime.DateFromISOTime("2011-08-14T21:57:08.86-07:00");
            Assert.Equal(new DateTime(2011, 8, 15, 4, 57, 8, 860, DateTimeKind.Utc), read.ToUniversalTime());
            var local = new DateTime(2024, 3, 5, 9, 7, 3, 250, DateTimeKind.Local);
            Assert.Equal(local, AisDateTime.DateFromISOTime(AisDateTime.FormatISOTime(local)));
            // The SQL form is month-day-year with no zero padding: 5 March at 09:07:03 becomes
            // 3-5-2024 9:7:3.
            Assert.Equal("AIS_TO_DATE(3-5-2024 9:7:3)", AisDateTime.ToSQLString(local, false));
            // These dates match ISO 8601 weeks, which start on Monday: week 1 of 2021 begins on 4
            // January, and week 3 of 2023 on 16 January.
            Assert.Equal(new DateTime(2023, 1, 16), AisDateTime.GetFirstDateOfWeek(2023, 3));
            Assert.Equal(new DateTime(2021, 1, 4), AisDateTime.GetFirstDateOfWeek(2021, 1));
            Assert.Equal(new DateTime(2024, 7, 1), AisDateTime.GetFirstDateOfQuarter(2024, 3));
        }

        [Theory]
        [InlineData(AisDateTime.RelativeDateSelections.Yesterday)]
        [InlineData(AisDateTime.RelativeDateSelections.ThisWeek)]
        [InlineData(AisDateTime.RelativeDateSelections.LastMonth)]
        [InlineData(AisDateTime.RelativeDateSelections.ThisMonth)]
        [InlineData(AisDateTime.RelativeDateSelections.LastYear)]
        public void CalendarRangesRunFromMidnightToMidnight(AisDateTime.RelativeDateSelections selection)
        {
            // Start must be midnight, and End must be exactly one calendar unit later: a day, a
            // week, a year, or a month for the two month cases.
            var range = AisDateTime.GetDateTimeRangeForRelativeSelection(selection);
            var end = selection == AisDateTime.RelativeDateSelections.Yesterday ? range.Start.AddDays(1)
                : selection == AisDateTime.RelativeDateSelections.ThisWeek ? range.Start.AddDays(7)
                : selection == AisDateTime.RelativeDateSelections.LastYear ? range.Start.AddYears(1) : range.Start.AddMonths(1);
            Assert.Equal(range.Start.Date, range.Start);
            Assert.Equal(end, range.End);
        }

        [Fact]
        public void TimesNamedAndDefaultWatches()
        {
            // The named watch "job" and the default watch run side by side.
            StopWatch.Start("job");
            StopWatch.Start();
            Thread.Sleep(30);
            // Lap reads the time without stopping, so the Stop that follows measures at least as
            // long; one millisecond is 1e6 nanoseconds.
            double lap = StopWatch.Lap("job");
            double nanoseconds = StopWatch.Stop("job", StopwatchUnits.ns);
            double milliseconds = StopWatch.StopAndLog();
            Assert.InRange(lap, 30, 10000);
            Assert.InRange(nanoseconds, lap * 1e6, 1e13);
            Assert.InRange(milliseconds, 30, 10000);
            // The two Elapsed properties must report the same last measurement in two units, so
            // their ratio is 1.
            Assert.InRange(StopWatch.ElapsedNanoseconds / (StopWatch.ElapsedMilliseconds * 1e6), 0.999, 1.001);
            // Stopping a name that is already stopped returns -1.
            Assert.Equal(-1, StopWatch.Stop("job"));
        }
    }
}
