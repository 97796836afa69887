/*
 * Writes formatted log lines for the application, SOAP, SQL and service log types to text files
 * through a per-instance background thread. Each public log call queues a closure stamped with the
 * caller's thread and the enqueue time; the thread runs them in order, and each checks the level
 * mask and cached disk-space flag, builds tab-separated columns chosen by the type's format, lets
 * the options object roll the file over and appends under a lock shared by all instances. Long
 * text goes to a temporary file with a pointer line in the log, and the environment dump gathers
 * machine details through WMI and DNS.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Text;
using System.Collections.Concurrent;
using System.Threading;

namespace Zaldazo.Utilities.Logging
{

    /// <summary>
    /// Summary description for TextLog.
    /// </summary>
    public class TextLog : ILog
    {
        /// <summary>
        /// Shared by all instances; the lock serialises rollover and appends across every TextLog
        /// so their writes to a file don't overlap.
        /// </summary>
        private static OptionsManager options = new OptionsManager();
        private static object fileLock = new object();

        // Constants for threshold cache check and gc          
        private const int CheckThreshCount = 500;
        private const int GCount = 10000;      
        private string logPath = "";
        private string execName = "";
        /// <summary>
        /// Counts admitted messages since the last disk-space query, whose answer thresholdExceeded
        /// caches between queries.
        /// </summary>
        private int currentCheckCounter = 0;
        private int gcCounter = 0;
        bool thresholdExceeded = false;

        /// <summary>
        /// Each item pairs a write closure with the time it was queued, which becomes the line's
        /// timestamp.
        /// </summary>
        private ConcurrentQueue<Tuple<Action<DateTime>, DateTime>> logQueue;
        private AutoResetEvent queueSignal;
        private Thread logThread;
        private Queue<string> messages = new Queue<string>();

        // Id of the thread that queued the message the log thread is writing
        [ThreadStatic]
        private static int queuedThreadId;

        /// <summary>
        /// Native free-space query used only by the environment dump; it fills the bytes free to
        /// the caller, the total bytes and the total free bytes of a drive.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(
            string lpDirectoryName,
            out ulong lpFreeBytesAvailable,
            out ulong lpTotalNumberOfBytes,
            out ulong lpTotalNumberOfFreeBytes);

        public TextLog(string logName)
        {            
            try
            {
                // Setup a queue that can store messages to cache
                if (logQueue == null)
                {
                    logQueue = new ConcurrentQueue<Tuple<Action<DateTime>, DateTime>>(); 
                }

                // Setup a queue signal that will be sent when a message needs to be processed
                if (queueSignal == null)
                {
                    queueSignal = new AutoResetEvent(false);
                }

                // Setup a the non blockingcore call update thread
                if (logThread == null)
                {
                    // Background, so it does not keep the process alive; one thread per instance.
                    logThread = new Thread(Run);
                    logThread.IsBackground = true;
                    logThread.Start();
                }                                         

                // The log file is the configured directory plus logName and ".txt"; execName, the
                // executable's file name, is both the key for the level mask and the module-name
                // column. A failure here is only traced, leaving unset fields empty.
                this.logPath = Path.Combine(OptionsManager.GetLogPath(), logName + ".txt");
                string[] commandLineArgs = Environment.GetCommandLineArgs();
                execName = Path.GetFileName(commandLineArgs[0]);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("TextLog.Initialize exception: " + ex.Message);
            }
        }

        private void Run()
        {
            // Skips the wait while items remain; otherwise blocks until LoadQueue signals. Signals
            // arriving together collapse into one, which is fine because the inner loop drains the
            // whole queue.
            while (!logQueue.IsEmpty || queueSignal.WaitOne())
            {
                Tuple<Action<DateTime>, DateTime> tuple = null;
                while (logQueue.TryDequeue(out tuple))
                {
                    try
                    {
                        // A throwing closure is swallowed so the thread keeps serving later
                        // messages.
                        tuple.Item1(tuple.Item2);
                    }
                    catch
                    {
                       
                    }
                }
            }
        }

     
        private void LoadQueue(Action<DateTime> action)
        {
            // Captured on the caller's thread; the wrapper stores it in the thread-static field
            // just before running the action on the log thread, so the thread-id column names the
            // thread that logged, not the log thread.
            int threadId = Thread.CurrentThread.GetHashCode();
            Tuple<Action<DateTime>, DateTime> logItem = new Tuple<Action<DateTime>, DateTime>(dt => { queuedThreadId = threadId; action(dt); }, DateTime.Now);
            logQueue.Enqueue(logItem);
            queueSignal.Set();
        }

        private void WriteMessage(LogType type, LogLevel level, string message, DateTime? currentTime = null)
        {
            try
            {
                if (gcCounter >= GCount)
                {                   
                    gcCounter = 0;
                }
                else
                {
                    gcCounter++;
                }

                int logLevel = OptionsManager.GetModuleLevel(type, execName);

                // The configured value is a bit mask of enabled levels; with a mask of 6, levels
                // valued 2 or 4 pass and 1 is dropped.
                if ((logLevel & Convert.ToInt32(level)) != 0)
                {
                    // Disk space is queried on the 501st admitted message and every 500th after
                    // that; the first 500 are written without a query, and between queries the
                    // cached answer decides.
                    if (currentCheckCounter >= CheckThreshCount)
                    {
                        currentCheckCounter = 0;
                        thresholdExceeded = OptionsManager.IsDiskSpaceThresholdExceeded();
                    }

                    currentCheckCounter++;
                    if (thresholdExceeded)
                    {
                        return;
                    }

                    // Only the four listed types have a format; any other leaves logFormat null,
                    // so reading ShowDateTime throws and the catch below traces it instead of
                    // writing.
                    LogFormat logFormat = null;
                    if (type == LogType.AppLog)
                    {
                        logFormat = options.AppLogFormat;
                    }
                    else if (type == LogType.SoapLog)
                    {
                        logFormat = options.SoapLogFormat;
                    }
                    else if (type == LogType.SqlLog)
                    {
                        logFormat = options.SqlLogFormat;
                    }
                    else if (type == LogType.SvcLog)
                    {
                        logFormat = options.SvcLogFormat;
                    }
                    
                    // Columns appear in a fixed order, date, module, process, thread, working set,
                    // level, each followed by a tab and only when its flag is on, with the message
                    // last.
                    string finalMessage = "";
                    if (logFormat.ShowDateTime)
                    {
                        // Uses the enqueue time passed in, so the stamp shows when the caller
                        // logged rather than when the thread wrote it; fields are not zero-padded,
                        // so 9 h 5 min 3 s 42 ms renders as 9:5:3:42, preceded by month/day/year.
                        DateTime currentDateTime = currentTime.HasValue ? currentTime.Value : DateTime.Now;
                        finalMessage += currentDateTime.Month + "/" + currentDateTime.Day + "/"  + currentDateTime.Year + " " +
                            currentDateTime.Hour + ":" + currentDateTime.Minute + ":" + currentDateTime.Second + ":" 
                            + currentDateTime.Millisecond  +  "\t";
                    }

                    if (logFormat.ShowModuleName)
                    {                        
                        finalMessage += execName + "\t";
                    }

                    if (logFormat.ShowProcessId)
                    {
                        Process current = Process.GetCurrentProcess();
                        finalMessage += System.Convert.ToString(current.Id) + "\t";
                    }

                    if (logFormat.ShowThreadId)
                    {
                        // Falls back to the current thread when no queued caller id was set on it,
                        // as when WriteEnviornmentDump is called directly.
                        finalMessage += (queuedThreadId != 0 ? queuedThreadId : Thread.CurrentThread.GetHashCode()) + "\t";
                    }

                    if (logFormat.ShowWorkingSet)
                    {
                        Process current = Process.GetCurrentProcess();
                        // The whole process's working set in bytes at the moment of writing, not
                        // of logging.
                        finalMessage += System.Convert.ToString(current.WorkingSet64) + "\t";
                    }

                    if (logFormat.ShowMessageLevel)
                    {
                        // Writes the level's enum name, e.g. Error.
                        finalMessage += System.Convert.ToString(level) + "\t";
                    }

                    // Messages will be written syncrously the queue delay may be to enable writing in background once multithreaded non blocking io is implemented
                    // Messages are still logged in thread order in queue though
                    finalMessage += message;                    
                    // Rollover is given the same lock WriteLogProc then takes, and runs first, so
                    // the append resolves the file name after any rollover.
                    options.ValidateRollover(logPath, type, fileLock);

                    WriteLogProc(new LogMessageInfo(finalMessage, type, logPath));
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("TextLog.WriteMessage exception " + e.Message);
                Trace.WriteLine("TextLog.logPath = " + logPath);
            }
        }

        private static void WriteLogProc(Object stateInfo)
        {
            LogMessageInfo logMessageInfo = stateInfo as LogMessageInfo;
            if (logMessageInfo != null)
            {
                lock (fileLock)
                {
                    string logPath = logMessageInfo.LogPath;

                    // Maps the stored base path and the log type to the file actually appended to.
                    logPath = options.GetFileName(logPath, logMessageInfo.MessageType);

                    bool logFileLocked = false;

                    // The lock is held across retries, so all other TextLog writers wait while the
                    // file is busy; only the first failure per message goes to the event log.
                    do
                    {
                        if (logFileLocked)
                        {
                            System.Threading.Thread.Sleep(300);
                        }

                        try
                        {
                            using (StreamWriter writer = File.AppendText(logPath))
                            {
                                // One line per message; the line ending is added here, so messages
                                // need none.
                                writer.WriteLine(logMessageInfo.Message);
                                writer.Flush();
                                logFileLocked = false;
                            }
                        }
                        catch (IOException e)
                        {
                            if (!logFileLocked)
                            {
                                SystemEventLog logger = new SystemEventLog("Zaldazo CalroTix Logging", "TextLog");
                                logger.WriteToEventLog(e.Message, EventLogEntryType.Warning);
                            }

                            // Retry only while the file is in use elsewhere (sharing or lock violation); any other IO error fails every time
                            logFileLocked = (e.HResult & 0xFFFF) == 32 || (e.HResult & 0xFFFF) == 33;
                        }
                    } while (logFileLocked);
                }
            }
        }

        private void WriteLargeText(LogType type, string dumpDesc, StringBuilder sb, DateTime? currentTime = null)
        {
            try
            {
                // execName is empty if the constructor failed before setting it; the app domain's
                // friendly name then stands in for the level lookup and the module column.
                if (execName.Length == 0)
                {
                    execName = AppDomain.CurrentDomain.FriendlyName;
                }

                int logLevel = OptionsManager.GetModuleLevel(type, execName);

                // Needs the FileDump bit and queries disk space directly rather than through the
                // cached counter.
                if (((logLevel & Convert.ToInt32(LogLevel.FileDump)) != 0) &&
                    (!OptionsManager.IsDiskSpaceThresholdExceeded()))
                {
                    // Creates a new empty, uniquely named file in the temp folder; the text is
                    // appended there and the log gets a pointer line naming it, which passes
                    // through the same mask and threshold checks.
                    string fname = Path.GetTempFileName();

                    using (StreamWriter writer = File.AppendText(fname))
                    {
                        writer.WriteLine(sb.ToString());
                        writer.Flush();
                    }

                    WriteMessage(type, LogLevel.FileDump, dumpDesc + " text result written to file - " + fname, currentTime);
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("TextLog.WriteLargeText exception: " + e.Message);
            }
        }

        public void WriteEnviornmentDump(LogType type, DateTime currentTime)
        {
            try
            {
                string envstring = "";
                //machine name
                string server = "localhost";
                //OS version
                System.Management.ConnectionOptions connection = new System.Management.ConnectionOptions();
                // Targets the local machine's standard WMI namespace with default connection
                // options.
                System.Management.ManagementScope scope = new System.Management.ManagementScope("\\\\" + server +
                    "\\root\\cimv2", connection);
                System.Management.ObjectQuery osQuery =
                    new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                System.Management.ManagementObjectSearcher os = new System.Management.ManagementObjectSearcher(scope, osQuery);
                System.Management.ManagementObjectCollection osInfoMgmtCollection = os.Get();
                foreach (System.Management.ManagementObject osInfo in osInfoMgmtCollection)
                {
                    envstring += "\nOS: " + osInfo["Caption"] + "\nVersion: " +
                        osInfo["Version"] + "\nComputer Name: " + osInfo["csname"] +
                         "\nWindows Directory " + osInfo["WindowsDirectory"] + "\n";
                    // Resolves the OS-reported computer name through DNS and lists every address
                    // it maps to; a resolution failure aborts the whole dump.
                    System.Net.IPHostEntry hNetHostEntry = System.Net.Dns.GetHostEntry((string)osInfo["csname"]);
                    System.Net.IPAddress[] IPAddItems = hNetHostEntry.AddressList;
                    for (int j = 0; j < IPAddItems.Length; j++)
                        envstring += "IP Address: " + IPAddItems[j].ToString() + "\n";
                }
                //domain, etc.
                osQuery = new System.Management.ObjectQuery("SELECT * FROM Win32_ComputerSystem");
                os = new System.Management.ManagementObjectSearcher(scope, osQuery);
                osInfoMgmtCollection = os.Get();
                foreach (System.Management.ManagementObject osInfo in osInfoMgmtCollection)
                {
                    envstring += "Domain: " + osInfo["Domain"] + "\nUser Name: " +
                        osInfo["UserName"] + "\nTime Zone: " +
                        System.TimeZone.CurrentTimeZone.StandardName +
                        "\nTotal Physical Memory: " + osInfo["totalphysicalmemory"] +
                        " bytes\n";
                }

                //page file space
                osQuery = new System.Management.ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                os = new System.Management.ManagementObjectSearcher(scope, osQuery);
                osInfoMgmtCollection = os.Get();
                foreach (System.Management.ManagementObject osInfo in osInfoMgmtCollection)
                {
                    envstring += "Total Page File Space: " + osInfo["SizeStoredInPagingFiles"] +
                        " KB\nTotal Virtual Memory: " + osInfo["TotalVirtualMemorySize"] + " KB\n";
                }

                //cpu

                osQuery = new System.Management.ObjectQuery("SELECT * FROM Win32_processor");
                os = new System.Management.ManagementObjectSearcher(scope, osQuery);
                osInfoMgmtCollection = os.Get();
                // Numbers processors from 1 in enumeration order.
                int i = 0;
                foreach (System.Management.ManagementObject osInfo in osInfoMgmtCollection)
                {
                    i++;
                    envstring += "CPU " + i + " Manufacturer: " + osInfo["Manufacturer"] +
                        "\nCPU " + i + " Name: " + osInfo["Caption"] +
                        "\nCPU " + i + " Speed: " + osInfo["MaxClockSpeed"] + " MHz\n";
                }

                //disk drives
                string[] driveList = Environment.GetLogicalDrives();
                foreach (string drive in driveList)
                {
                    // A: and B: are skipped in any letter case; every other logical drive's free
                    // and total bytes are listed.
                    if (String.Compare(drive, "A:\\", true) != 0 &&
                        String.Compare(drive, "B:\\", true) != 0)
                    {
                        ulong freebytes = 0, totalbytes = 0, tmp = 0;
                        GetDiskFreeSpaceEx(drive, out freebytes, out totalbytes, out tmp);
                        envstring += drive + " " + freebytes + " bytes free\n" +
                            drive + " " + totalbytes + " total bytes\n";
                    }
                }

                // The whole text is one message at the EnvDump level, so nothing appears unless
                // that bit is in the mask; any earlier exception drops the dump and only traces
                // it.
                WriteMessage(type, LogLevel.EnvDump, envstring, currentTime);
            }
            catch (Exception e)
            {
                Trace.WriteLine("TextLog.WriteEnviornmentDump exception: " + e.Message);
            }
        }

        #region ILog Members

        /// <summary>
        /// Returns right away; the level check and formatting happen later on the log thread, so a
        /// message is queued even when its level is off.
        /// </summary>
        public void Error(LogType type, string message)
        {
            Action<DateTime> action = dt =>
                      {
                          WriteMessage(type, LogLevel.Error, message, dt);
                      };

            LoadQueue(action);         
        }

        public void Warn(LogType type, string message)
        {
            Action<DateTime> action = dt =>
                        {
                            WriteMessage(type, LogLevel.Warn, message, dt);
                        };

            LoadQueue(action);
        }

        public void Info(LogType type, string message)
        {
            Action<DateTime> action = dt =>
                        {
                            WriteMessage(type, LogLevel.Info, message, dt);
                        };

            LoadQueue(action);          
        }

        public void Debug(LogType type, string message)
        {
            Action<DateTime> action = dt =>
                        {
                            WriteMessage(type, LogLevel.Debug, message, dt);
                        };

            LoadQueue(action);          
        }

        /// <summary>
        /// Builds "[Entering method] Class.Method" on the log thread and writes it at the Trace
        /// level.
        /// </summary>
        public void TraceEnter(LogType type, string className, string methodName)
        {
            Action<DateTime> action = dt =>
                        {
                            string message = "[Entering method] " + className + "." + methodName;
                            WriteMessage(type, LogLevel.Trace, message, dt);
                        };

            LoadQueue(action);
        }
     
        public void TraceExit(LogType type, string className, string methodName)
        {
            Action<DateTime> action = dt =>
                       {
                           string message = "[Exiting method] " + className + "." + methodName;
                           WriteMessage(type, LogLevel.Trace, message, dt);
                       };

            LoadQueue(action);            
        }
       
        public void LongText(LogType type, string dumpDesc, ref string text)
        {           
            // A ref parameter can't be captured by a lambda, so the text is copied into a
            // StringBuilder now; reassigning the caller's variable afterwards does not change what
            // is written.
            StringBuilder sb = new StringBuilder(text);
            Action<DateTime> action = dt =>
                       {                          
                           WriteLargeText(type, dumpDesc, sb, dt);                         
                       };

            LoadQueue(action);                       
        }

        /// <summary>
        /// Runs the WMI and DNS queries on the log thread, so the caller isn't blocked by them.
        /// </summary>
        public void DumpEnvironment(LogType type)
        {
            Action<DateTime> action = dt =>
                        {
                            WriteEnviornmentDump(type, dt);
                        };

            LoadQueue(action);
        }
        
        /// <summary>
        /// Returns the configured directory, not this instance's file path.
        /// </summary>
        public string LogPath()
        {
            return OptionsManager.GetLogPath();
        }

        #endregion
    }
}
