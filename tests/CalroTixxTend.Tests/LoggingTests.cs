/*
 * Tests the logging library end to end: registry values decide which messages reach which file and
 * in what format, when a file rolls over, how module levels resolve, and what LogManagerView
 * shows. SetLogType writes a log type's format and enabled flag, plus the level for the module
 * this process runs as. Private members of log and view objects are reached through Call and Get,
 * and file contents are read back by polling. The view tests host LogManagerView on a form and
 * find its controls by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Zaldazo.Utilities.Logging;
using Xunit;

namespace CalroTixxTend.Tests
{
    // Each test sets the Logging key of the private registry that tests/run gives the test process,
    // with a log folder of its own, and removes the key again. OptionsManager is internal: it is
    // reached by reflection.
    public class LoggingTests : IDisposable
    {
        const string BaseKey = @"SOFTWARE\Zaldazo Industrial Software Corporation\Logging";
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        /// <summary>
        /// Module levels are set under this process's file name; GetModuleLevel returning the
        /// stored level for it shows that this is the name the library looks up.
        /// </summary>
        static readonly string Module = Path.GetFileName(Environment.GetCommandLineArgs()[0]);
        static readonly Type Options = typeof(LogFactory).Assembly.GetType("Zaldazo.Utilities.Logging.OptionsManager");
        readonly string dir = Path.Combine(Path.GetTempPath(), "logging-" + Guid.NewGuid().ToString("N"));
        readonly string id = Guid.NewGuid().ToString("N");

        public LoggingTests()
        {
            Directory.CreateDirectory(dir);
            // Deleting the key first clears anything left by an earlier run; false makes a missing
            // key not an error.
            Registry.LocalMachine.DeleteSubKeyTree(BaseKey, false);
            // An empty subKey writes LogPath on the base Logging key itself.
            SetValue("", "LogPath", dir);
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(BaseKey, false);
            Directory.Delete(dir, true);
        }

        static void SetValue(string subKey, string name, object value)
        {
            using (var key = Registry.LocalMachine.CreateSubKey(BaseKey + subKey))
                key.SetValue(name, value);
        }

        static void SetLogType(string subKey, LogFormatType format, bool enabled, LogLevel moduleLevel)
        {
            // The type key holds Format and Enabled, and a child key named after the module holds
            // that module's LogLevel and its own Enabled flag.
            SetValue("\\" + subKey, "Format", (int)format);
            SetValue("\\" + subKey, "Enabled", enabled ? 1 : 0);
            SetValue("\\" + subKey + "\\" + Module, "LogLevel", (int)moduleLevel);
            SetValue("\\" + subKey + "\\" + Module, "Enabled", 1);
        }

        /// <summary>
        /// A Type target calls a static method with a null instance; any other target calls an
        /// instance method on its runtime type. GetMethod finds the method by name alone, so an
        /// overloaded name would throw AmbiguousMatchException.
        /// </summary>
        static object Call(object target, string method, params object[] args) =>
            (target as Type ?? target.GetType()).GetMethod(method, Any).Invoke(target is Type ? null : target, args);

        static object Get(object target, string property) => target.GetType().GetProperty(property).GetValue(target);

        // The logs write on a worker thread: waits until the last message is in the file.
        static string ReadWhenWritten(string file, string last)
        {
            // Up to 100 tries, 100 ms apart (about ten seconds); the last text read is returned,
            // so a timeout shows up as a failed Contains.
            string text = "";
            for (int i = 0; i < 100 && !text.Contains(last); i++)
            {
                Thread.Sleep(100);
                try
                {
                    // Opening with FileShare.ReadWrite lets the read go ahead while the logger has
                    // the file open, and an IOException just means trying again.
                    using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                        text = reader.ReadToEnd();
                }
                catch (IOException) { }
            }
            return text;
        }

        [Theory]
        [InlineData(LogType.AppLog, "App", LogFormatType.TextLog, "AppLog.txt", "error-{0}", "debug-{0}")]
        [InlineData(LogType.SoapLog, "Soap", LogFormatType.CSVLog, "SoapLog.csv", "\"error-{0}\"", "\"debug-{0}\"")]
        [InlineData(LogType.SqlLog, "Sql", LogFormatType.SqlTraceLog, "SqlLog.txt", "*** ERROR: error-{0}", "debug-{0}\ngo")]
        public void AMessageReachesTheLogFileOnlyAtAnEnabledLevel(LogType type, string subKey, LogFormatType format,
            string file, string errorLine, string debugLine)
        {
            // Error and Debug are enabled but Warn is not, so the warn message must be missing
            // while the other two appear in the line format of that type.
            SetLogType(subKey, format, true, LogLevel.Error | LogLevel.Debug);

            ILog log = LogFactory.GetInstance(type);
            log.Warn(type, "warn-" + id);
            log.Error(type, "error-" + id);
            log.Debug(type, "debug-" + id);

            // Line endings are normalised so that the two-line SQL expectation ending in "go" can
            // match.
            string text = ReadWhenWritten(Path.Combine(dir, file), "debug-" + id).Replace("\r\n", "\n");
            Assert.Contains(string.Format(errorLine, id), text);
            Assert.Contains(string.Format(debugLine, id), text);
            Assert.DoesNotContain("warn-" + id, text);
        }

        [Theory]
        [InlineData(LogType.AppLog, "App", LogFormatType.TextLog, "AppLog.txt", "{0}\terror-{1}")]
        [InlineData(LogType.SoapLog, "Soap", LogFormatType.CSVLog, "SoapLog.csv", "{0},\"error-{1}\"")]
        public void ALineShowsTheThreadThatLoggedIt(LogType type, string subKey, LogFormatType format, string file, string line)
        {
            SetLogType(subKey, format, true, LogLevel.Error);
            SetValue("\\" + subKey, "ThreadID", 1);
            ILog log = LogFactory.GetInstance(type);
            // The options field is static and may hold settings read before ThreadID was set, so a
            // fresh OptionsManager, made through its non-public constructor, replaces it.
            log.GetType().GetField("options", Any).SetValue(null, Activator.CreateInstance(Options, true));

            log.Error(type, "error-" + id);

            // The thread shown is the logging thread's hash code, followed by a tab or a comma
            // depending on the format.
            Assert.Contains(string.Format(line, Thread.CurrentThread.GetHashCode(), id), ReadWhenWritten(Path.Combine(dir, file), "error-" + id));
        }

        [Theory]
        [InlineData(LogType.AppLog, "App", LogFormatType.TextLog)]
        [InlineData(LogType.SqlLog, "Sql", LogFormatType.SqlTraceLog)]
        public void AWriteIntoAFolderWhereNoFileCanBeMadeGivesUp(LogType type, string subKey, LogFormatType format)
        {
            // LogPath points at /proc, where, as the test name says, no file can be made.
            SetValue("", "LogPath", "/proc");
            SetLogType(subKey, format, true, LogLevel.Error);
            ILog log = LogFactory.GetInstance(type);

            // WriteMessage is called directly on a task and must return within five seconds once
            // the file cannot be created.
            Assert.True(Task.Run(() => Call(log, "WriteMessage", type, LogLevel.Error, "error-" + id, null)).Wait(5000));
        }

        [Fact]
        public void TheModuleLevelCountsOnlyForAnEnabledLogTypeAndAKnownModule()
        {
            SetLogType("Svc", LogFormatType.TextLog, true, LogLevel.Error | LogLevel.Info);
            // GetModuleLevel is static on OptionsManager, so the Type itself is passed as the
            // target.
            Assert.Equal((int)(LogLevel.Error | LogLevel.Info), Call(Options, "GetModuleLevel", LogType.SvcLog, Module));

            // An unknown module logs nothing, and is entered in the registry for the Log Manager to list.
            Assert.Equal(0, Call(Options, "GetModuleLevel", LogType.SvcLog, "unknown-" + id));
            Assert.NotNull(Registry.LocalMachine.OpenSubKey(BaseKey + @"\Svc\unknown-" + id));

            // Disabling the type gives level 0, even though the module's own key still holds Error
            // and Info.
            SetValue(@"\Svc", "Enabled", 0);
            Assert.Equal(0, Call(Options, "GetModuleLevel", LogType.SvcLog, Module));
        }

        [Fact]
        public void AProfileSavedThenLoadedAndAppliedRestoresTheSettings()
        {
            SetLogType("App", LogFormatType.TextLog, true, LogLevel.Warn | LogLevel.Trace);
            SetValue("", "DiskSpaceThresholdMB", 1234);
            SetValue("", "SqlThresholdMS", 250);
            string profile = Path.Combine(dir, "profile.xml");
            // SaveProfile writes the settings currently in the registry to XML through a fresh
            // OptionsManager.
            Call(Activator.CreateInstance(Options, true), "SaveProfile", profile);

            // The registry is cleared so that every value checked after loading must come from the
            // profile.
            Registry.LocalMachine.DeleteSubKeyTree(BaseKey);
            object options = Activator.CreateInstance(Options, true);
            Call(options, "LoadProfile", profile);
            Assert.Equal(1234, Get(options, "DiskspaceThresholdMB"));
            Assert.Equal(LogFormatType.TextLog, Get(Get(options, "AppLogFormat"), "Format"));
            // Loading a missing file throws and leaves the values from the earlier load in place.
            Assert.ThrowsAny<Exception>(() => Call(options, "LoadProfile", Path.Combine(dir, "missing.xml")));
            Assert.Equal(1234, Get(options, "DiskspaceThresholdMB"));
            // Update writes the loaded options back to the registry, where the static getters
            // below read them.
            Call(options, "Update");

            Assert.Equal(dir, Call(Options, "GetLogPath"));
            Assert.Equal(250, Call(Options, "GetSqlThreshold"));
            Assert.Equal((int)(LogLevel.Warn | LogLevel.Trace), Call(Options, "GetModuleLevel", LogType.AppLog, Module));
        }

        [Fact]
        public void RolloverMovesAnOversizedLogToOldLogsAndStartsANewOne()
        {
            string file = Path.Combine(dir, "AppLog.txt");
            // 1100 KB is over the RolloverSize of 1 (MB, as the view's rolloverMB box shows), and
            // the id at the start marks the old content.
            File.WriteAllText(file, id + new string('x', 1100 * 1024));
            SetValue("", "RolloverType", (int)RolloverType.SizeBased);
            SetValue("", "RolloverSize", 1);
            object options = Activator.CreateInstance(Options, true);

            Call(options, "ValidateRollover", file, LogType.AppLog, new object());

            // The oversized file moves into OldLogs under an AppLog- prefix with its content
            // intact, and the original path no longer exists.
            string old = Assert.Single(Directory.GetFiles(Path.Combine(dir, "OldLogs")));
            Assert.StartsWith("AppLog-", Path.GetFileName(old));
            Assert.StartsWith(id, File.ReadAllText(old));
            Assert.False(File.Exists(file));
            // The next file takes a CurrentAppLog- prefix and starts empty.
            string current = (string)Call(options, "GetFileName", file, LogType.AppLog);
            Assert.StartsWith("CurrentAppLog-", Path.GetFileName(current));
            Assert.Equal(0, new FileInfo(current).Length);

            // A CSV log that rolls over starts its new file with the header.
            SetLogType("App", LogFormatType.CSVLog, true, LogLevel.Error);
            File.WriteAllText(Path.Combine(dir, "AppLog.csv"), new string('x', 1100 * 1024));
            ILog log = LogFactory.GetInstance(LogType.AppLog);
            log.GetType().GetField("options", Any).SetValue(null, options); // CSV logs share the options the first one read
            Call(log, "WriteMessage", LogType.AppLog, LogLevel.Error, "error-" + id, null);
            // The oversized CSV rolls over before the write, so the new file holds the header and
            // then the quoted message; only the last column is compared.
            string[] lines = File.ReadAllLines(Directory.GetFiles(dir, "CurrentAppLog-*.csv").Single());
            Assert.Equal(new[] { "Message", "\"error-" + id + "\"" }, lines.Select(l => l.Split(',').Last()));
        }

        [Fact]
        public void TheLogManagerShowsTheSettingsAndUnticksATypeAProfileTurnsOff()
        {
            SetLogType("App", LogFormatType.CSVLog, true, LogLevel.Error);
            SetLogType("Soap", LogFormatType.CSVLog, false, LogLevel.Error);
            SetValue("", "DiskSpaceThresholdMB", 4321);
            SetValue("", "RolloverType", (int)RolloverType.TimeBased);
            SetValue("", "RolloverSize", 7);

            using (var form = new Form())
            {
                var view = new LogManagerView();
                form.Controls.Add(view);
                form.Show();
                // DoEvents processes pending window messages before the controls are read.
                Application.DoEvents();

                Control Find(string name) => view.Controls.Find(name, true).Single();
                var types = (ListView)Find("logTypeView");
                Assert.Equal(dir, Find("logPathBox").Text);
                Assert.Equal("4321", Find("thresholdBox").Text);
                Assert.Equal("7", Find("rolloverMB").Text);
                // Time-based rollover selects the time radio button and enables the time selector,
                // while the stored RolloverSize still shows in rolloverMB.
                Assert.True(((RadioButton)Find("rolloverByTime")).Checked);
                Assert.True(Find("rolloverTimeSelection").Enabled);
                // Item 0 is the App type and item 1 is Soap, which is disabled.
                Assert.True(types.Items[0].Checked);
                Assert.False(types.Items[1].Checked);

                // As the Load button does after reading a profile with application logging off.
                object manager = typeof(LogManagerView).GetField("manager", Any).GetValue(view);
                manager.GetType().GetProperty("AppLogEnabled").SetValue(manager, false);
                // LoadOptions refreshes the ticks from the manager, so the App item becomes
                // unticked.
                Call(view, "LoadOptions");
                Assert.False(types.Items[0].Checked);
            }
        }

        [Fact]
        public void ALevelTickedForModulesThatDisagreeKeepsEachModulesOtherDisputedLevels()
        {
            // Module one has Error and Warn while two has only Error, so with both selected Warn
            // is mixed and its box shows Indeterminate.
            SetValue(@"\App\one", "LogLevel", (int)(LogLevel.Error | LogLevel.Warn));
            SetValue(@"\App\two", "LogLevel", (int)LogLevel.Error);

            using (var form = new Form())
            {
                var view = new LogManagerView();
                form.Controls.Add(view);
                form.Show();

                Control Find(string name) => view.Controls.Find(name, true).Single();
                ((ListView)Find("logTypeView")).Items[0].Selected = true;
                foreach (ListViewItem item in ((ListView)Find("moduleView")).Items)
                    item.Selected = true;
                Assert.Equal(CheckState.Indeterminate, ((CheckBox)Find("warnBtn")).CheckState);

                // As a click on the Info box does.
                ((CheckBox)Find("infoBtn")).Checked = true;
                Call(view, "UpdateModuleLevels");

                // Info is added to both modules, and Warn, the disputed level, stays as each
                // module had it: one keeps it and two stays without it.
                object modules = Get(typeof(LogManagerView).GetField("manager", Any).GetValue(view), "AppModuleArray");
                Assert.Equal((int)(LogLevel.Error | LogLevel.Warn | LogLevel.Info), Get(Call(modules, "Find", "one"), "LogLevel"));
                Assert.Equal((int)(LogLevel.Error | LogLevel.Info), Get(Call(modules, "Find", "two"), "LogLevel"));
            }
        }
    }
}
