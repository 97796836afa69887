/*
 * Implements ILog by turning each public call into a closure, queuing it with the time of the
 * call, and running it later on this instance's own background thread. The worker calls
 * WriteMessage. It checks the module's level mask and a disk-space flag that is refreshed every
 * few hundred messages. It checks rollover, writes a header when the file is empty, builds the
 * CSV columns the log's format selects and appends the line. All writes hold one lock shared by
 * every instance. Environment dumps gather details through WMI, DNS and the disk API, and long
 * text goes to a temporary file whose path is logged. Failures go to Trace or the event log and
 * never reach callers.
 */
using System;
using System.IO;
using System.Collections.Concurrent;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Management;
using System.Net;
using System.Runtime.InteropServices;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// CSVLog - Creates a CSV file. The CSV log format is Comma Seperated Values.
    /// Columns are configurable via Log Format configuration values specified in the registry.
    /// </summary>
    public class CSVLog : ILog
    {
        /// <summary>
        /// Options Object references the information in the registry detailing the logging file attributes
        /// As such, the entire class OptionsManager is referenced to be used by CSVLog.
        /// </summary>
        private static OptionsManager options = new OptionsManager();

        /// <summary>
        /// Threshold count that determines when the disk space will be checked for future logging.
        /// </summary>
        private const int CheckThreshCount = 500;

        /// <summary>
        /// Counter that allows the check of the current count 
        /// </summary>
        private int currentCheckCounter = 0;

        /// <summary>
        /// Boolean that identifies if the threshold has been exceeded without any future space opening.
        /// </summary>
        private Boolean thresholdExceeded = false;

        /// <summary>
        /// gcCounter is the garbage collection count.
        /// </summary>
        private const int GCount = 10000;

        /// <summary>
        /// An incremental integer representing the current garbage collection cycle
        /// </summary>
        private int gcCounter = 0;

        /// <summary>
        /// A string denominating the exact file path for the log.
        /// </summary>
        private String logPath = "";

        /// <summary>
        /// String representing the name of the current executable file.
        /// </summary>
        private String execName = "";

        /// <summary>
        /// File locks used for writing log trace
        /// </summary>
        private static Object fileLock = new Object();

        /// <summary>
        /// Each item pairs the work with DateTime.Now taken when it was queued. The logged time is
        /// therefore when the caller logged, not when the worker got to it.
        /// </summary>
        private ConcurrentQueue<Tuple<Action<DateTime>, DateTime>> logQueue;
        /// <summary>
        /// Set wakes the waiting worker once. Several Sets before it wakes count as one, which is
        /// why the worker drains the whole queue on each wake.
        /// </summary>
        private AutoResetEvent queueSignal;
        /// <summary>
        /// A background thread doesn't keep the process alive, so the process can exit without
        /// waiting for queued items.
        /// </summary>
        private Thread logThread;

        /// <summary>
        /// Id of the thread that queued the message the worker is writing. Set on the worker only,
        /// so a direct call on another thread sees 0 and shows its own id.
        /// </summary>
        [ThreadStatic]
        private static int queuedThreadId;

        /// <summary>
        /// Constructor method - takes one attribute which represents the name to give the log file
        /// </summary>
        /// <param name="logName">specifies the logging name of the file</param>
        public CSVLog(String logName)
        {
            // These fields always start null in a constructor, so each instance gets its own
            // queue, signal and worker thread.
            try
            {
                if (logQueue == null)
                    logQueue = new ConcurrentQueue<Tuple<Action<DateTime>, DateTime>>();

                if (queueSignal == null)
                    queueSignal = new AutoResetEvent(false);

                if (logThread == null)
                {
                    // The thread starts before logPath and execName are set. Nothing can be queued
                    // before the constructor returns, so the worker sees both values.
                    logThread = new Thread(Run);
                    logThread.IsBackground = true;
                    logThread.Start();
                }

                // Example: a log folder of C:\Logs and a logName of "AppLog" give
                // C:\Logs\AppLog.csv. OptionsManager.GetFileName may swap in a different name at
                // write time.
                logPath = Path.Combine(OptionsManager.GetLogPath(), logName + ".csv");

                // Element 0 of the command-line arguments is the program path.
                String[] args = Environment.GetCommandLineArgs();
                String name = args[0];
                // The file name part becomes the module name, e.g.
                // "C:\Apps\Tool.exe" gives "Tool.exe". It is used for the level lookup and the
                // ModuleName column.
                execName = Path.GetFileName(name);
            }
            catch (Exception e)
            {
                // A failure here leaves execName or logPath empty. WriteLargeText falls back to
                // the app domain's name for an empty execName, but WriteMessage does not.
                Trace.WriteLine("CSVLog.Initialize exception: " + e.Message);
            }
        }

        /// <summary>
        /// IsEmpty is tested first, so the worker blocks in WaitOne only when nothing is pending.
        /// WaitOne without a timeout returns true, so the loop runs for the thread's whole life.
        /// </summary>
        void Run()
        {
            while (!logQueue.IsEmpty || queueSignal.WaitOne())
            {
                Tuple<Action<DateTime>, DateTime> value = null;

                // Drains every item before waiting again, since one signal can stand for many
                // enqueues.
                while (logQueue.TryDequeue(out value))
                {
                    // Any exception from an item is discarded, so one failed message can't stop
                    // the worker.
                    try
                    {
                        // Runs the queued work with the time captured when it was queued.
                        value.Item1(value.Item2);
                    }
                    catch
                    {
                    }
                }
            }
        }

        void LoadQueue(Action<DateTime> action)
        {
            // DateTime.Now is read on the caller's thread, so the timestamp doesn't depend on how
            // far behind the worker is. So is the thread id, which the worker shows for the item.
            int threadId = Thread.CurrentThread.GetHashCode();
            var item = new Tuple<Action<DateTime>, DateTime>(dt => { queuedThreadId = threadId; action(dt); }, DateTime.Now);
            logQueue.Enqueue(item);
            // Set comes after Enqueue, so the worker it wakes finds the item.
            queueSignal.Set();
        }
        /// <summary>
        /// This method writes the header file to the new log file in the instance the file is empty.  
        /// Represents the overall information about the specific columns in the log file.
        /// </summary>
        /// <param name="type">The log type enumeration.  There exists three - SqlLog, AppLog, or SvcLog.</param>
        private void WriteCSVHeader(LogType type)
        {
            // Holds fileLock through the rollover check, file-name lookup and write, so no other
            // instance can append between them. Called only when GetLogSize reports zero.
            lock (fileLock)
            {
                LogFormat lf = null;

                // Picks the format for the log type. A type outside these four leaves lf null and
                // the next line throws, which WriteMessage's catch sends to Trace.
                if (type == LogType.AppLog)
                    lf = options.AppLogFormat;

                else if (type == LogType.SoapLog)
                    lf = options.SoapLogFormat;

                else if (type == LogType.SqlLog)
                    lf = options.SqlLogFormat;

                else if (type == LogType.SvcLog)
                    lf = options.SvcLogFormat;

                // Header names are added in the same order as WriteMessage adds values, so columns
                // line up. Example: with DateTime, PID and Level shown, the header is
                // "DateTime,PID,Level,Message".
                String header = "";

                if (lf.ShowDateTime)
                    header += "DateTime,";

                if (lf.ShowModuleName)
                    header += "ModuleName,";

                if (lf.ShowProcessId)
                    header += "PID,";

                if (lf.ShowThreadId)
                    header += "ThreadID,";

                if (lf.ShowWorkingSet)
                    header += "WorkinSet,";

                if (lf.ShowMessageLevel)
                    header += "Level,";

                // Message is always present and always last.
                header += "Message";

                // method to check to see for rollover before logging message
                options.ValidateRollover(logPath, type, fileLock);

                // get the correct filename
                logPath = options.GetFileName(logPath, type);

                // logPath now holds GetFileName's result, so later size checks and messages from
                // this instance use that file. File.AppendText creates the file if it is missing.
                using (StreamWriter sw = File.AppendText(logPath))  // append the mesage to the file.
                {
                    sw.WriteLine(header);
                    sw.Flush();
                }
            }
        }

        /// <summary>
        /// GetLogSize is a file retrieval method that locates the current file size in bytes.
        /// Once retrieved, the value will be returned to the external method that called GetLogSize.
        /// </summary>
        /// <returns>Current byte size for the log file</returns>
        public long GetLogSize()
        {
            // Zero means a missing file, an empty file or an error. In each case WriteMessage
            // writes a header first.
            long length = 0;

            try
            {
                // Measures logPath as currently stored, which WriteCSVHeader may have replaced.
                FileInfo fi = new FileInfo(logPath);

                if (fi.Exists)
                    length = fi.Length;
            }
            catch (Exception e)
            {
                Trace.WriteLine("CSVLog.GetLogSize exception: " + e.Message);
            }

            return length;
        }

        /// <summary>
        /// Method that prepares a particular message to be added to the log file by taking in a particular string and conforming the text to precise format specifications of a CSV file.
        /// </summary>
        /// <param name="message">A string representing the body of the information to be added to the current log file.</param>
        /// <returns>A modified string text representing a format compliant entry to be added to the log file.</returns>
        private String CsvDelimit(String message)
        {
            // if there are commas,"s  in the messge
            message = message.Replace("\"", "\"\"");

            // Quote marks inside the message were doubled above. Wrapping in quotes keeps commas
            // and line breaks inside one CSV field. Example: He said "hi", bye becomes "He said
            // ""hi"", bye".
            return "\"" + message + "\"";
        }

        /// <summary>
        /// Builds a message in CSV log format (if not already), including the formatting options for various items included in the log (dateTime, moduleName, Process ID, etc)
        /// to be added to the log file.  This method will be called by a CSV file, FileInformation.WriteLogProc(), and SqlMessageEventHandler.WriteSqlMessage()
        /// </summary>
        /// <param name="type">The enumeration result from LogType.  The three types of possible values are SqlLog, AppLog, or SvcLog.</param>
        /// <param name="level">The message level, built into the log system.  There are eight option, those of which being: debug, error, event dump, file dump, info, none, trace, and warn</param>
        /// <param name="message">A string representative of the message to be added to the log file.  NOTE: CSV log files have a format such that if any string text includes a comman, a quotation mark, a carriage return, or a section break, the entire string must be quoted by putting quotes around the entire string.</param>
        /// <param name="currentTime">Represents the current time so as to eliminate LOCKING caused by multithreading GetDateTime.Now unnecessarily.</param>
        private void WriteMessage(LogType type, LogLevel level, String message, DateTime? currentTime = null)
        {
            // Runs on the worker thread for queued calls, and directly inside WriteLargeText and
            // WriteEnviornmentDump.
            try
            {
                // gcCounter counts up to GCount and then starts again at 0.
                if (gcCounter >= GCount)
                    gcCounter = 0;
                else
                    ++gcCounter;


                // Get the current module  level
                int currentloglevel = OptionsManager.GetModuleLevel(type, execName);

                // Levels are bit flags, and the message is written only if its level's bit is set
                // in the module's mask. Example: with bits 2 and 4 set in the mask, a level valued
                // 4 is written and one valued 1 is dropped.
                if ((currentloglevel & Convert.ToInt32(level)) != 0)
                {
                    // Only log if the disk space has not met the threshold limits
                    if (this.currentCheckCounter >= CheckThreshCount)
                    {
                        // The flag starts false and is refreshed only when the counter reaches
                        // CheckThreshCount. The first 500 passing messages are therefore written
                        // unchecked, and checks then run on message 501, 1001 and so on. Each
                        // result holds for the next 500 messages, so writing resumes only at a
                        // later check that finds space again.
                        this.currentCheckCounter = 0;
                        this.thresholdExceeded = OptionsManager.IsDiskSpaceThresholdExceeded();
                    }

                    this.currentCheckCounter++;
                    // Messages dropped while the flag is set still count toward the next check.
                    if (this.thresholdExceeded)
                        return;

                    // method to check to see for rollover before logging message
                    options.ValidateRollover(logPath, type, fileLock);

                    // write header if there is nothing in the file.
                    if (GetLogSize() == 0)
                        WriteCSVHeader(type);

                    // Same type-to-format mapping as in WriteCSVHeader, so the values match the
                    // header's columns.
                    LogFormat lf = null;

                    if (type == LogType.AppLog)
                        lf = options.AppLogFormat;

                    else if (type == LogType.SoapLog)
                        lf = options.SoapLogFormat;

                    else if (type == LogType.SqlLog)
                        lf = options.SqlLogFormat;

                    else if (type == LogType.SvcLog)
                        lf = options.SvcLogFormat;

                    String logMessage = "";

                    if (lf.ShowDateTime)
                    {
                        // Uses the time captured at enqueue and falls back to DateTime.Now only
                        // when none was given. Fields are not zero-padded, so minute 5 and
                        // millisecond 42 appear as "5" and "42", and milliseconds follow a colon.
                        DateTime dt = currentTime != null ? currentTime.Value : DateTime.Now;

                        // Format the date time so it is correct when imported into a CSV file
                        logMessage += dt.Month + "/" + dt.Day + "/" + dt.Year + " "
                            + dt.Hour + ":" + dt.Minute + ":" + dt.Second + ":" + dt.Millisecond + ",";
                    }

                    if (lf.ShowModuleName)
                        logMessage += execName + ",";

                    if (lf.ShowProcessId)
                    {
                        // Id of the current process, the same for every line this process writes.
                        Process process = Process.GetCurrentProcess();
                        logMessage += Convert.ToString(process.Id) + ",";
                    }

                    if (lf.ShowThreadId)
                    {
                        // A thread's hash code serves as the thread id. For queued calls this runs
                        // on the worker, so it is the value LoadQueue took on the calling thread.
                        logMessage += (queuedThreadId != 0 ? queuedThreadId : Thread.CurrentThread.GetHashCode()) + ",";
                    }

                    if (lf.ShowWorkingSet)
                    {
                        Process process = Process.GetCurrentProcess();
                        // WorkingSet64 is in bytes, read from a process snapshot taken at this
                        // call.
                        logMessage += Convert.ToString(process.WorkingSet64) + ",";
                    }

                    // Convert.ToString on the enum writes the level's name.
                    if (lf.ShowMessageLevel)
                        logMessage += Convert.ToString(level) + ",";


                    // The message column is always quoted, even when it holds no comma or quote.
                    logMessage += CsvDelimit(message);

                    // Writes synchronously on this thread. WriteLogProc looks up the file name
                    // again under the lock.
                    WriteLogProc(new LogMessageInfo(logMessage, type, logPath));
                }
            }
            catch (Exception e)
            {
                // Any error ends this one message. logPath is traced too, to show which file was
                // being written.
                Trace.WriteLine("CSVLog.WriteMessage exception " + e.Message);
                Trace.WriteLine("CSVLog.logPath = " + logPath);
            }
        }

        /// <summary>
        /// WriteLargeText is the method which compensates for long strings that later than their examination would make the log file
        /// difficult to read.  Once this method has identified a string that is too large for the log file, the string is sent as a
        /// new method to WriteMessage to warn the user about the lengthy informational string.
        /// </summary>
        /// <param name="type">The enumeration result from LogType.  The three types of possible values are SqlLog, AppLog, or SvcLog.</param>
        /// <param name="dumpDesc">Denotes the string as a template - i.e. Description of the type of thing being dumped.</param>
        /// <param name="sb">StringBuilder converts raw text into a string as handled by the .Net Framework.</param>
        /// <param name="currentTime">Represents the current time so as to eliminate LOCKING caused by multithreading GetDateTime.Now unnecessarily.</param>
        private void WriteLargeText(LogType type, String dumpDesc, StringBuilder sb, DateTime? currentTime = null)
        {
            // Runs on the worker thread for LongText; the text was already copied into sb by the
            // caller.
            try
            {
                // Falls back to the app domain's name when the constructor couldn't set execName,
                // so the level lookup has a module name.
                if (execName.Length == 0)
                    execName = AppDomain.CurrentDomain.FriendlyName;

                // Get the current module  level
                int currentloglevel = OptionsManager.GetModuleLevel(type, execName);

                // Proceeds only when the FileDump bit is set in the module's level mask.
                if ((currentloglevel & Convert.ToInt32(LogLevel.FileDump)) != 0)
                {
                    // Only log if the disk space has not met the threshold limits
                    Boolean thresholdExceeded = OptionsManager.IsDiskSpaceThresholdExceeded();

                    // Checks disk space on every call instead of every CheckThreshCount messages.
                    // The result is kept in a local variable, so the instance's cached flag is
                    // unchanged.
                    if (!thresholdExceeded)
                    {
                        // GetTempFileName creates a new, empty, uniquely named file in the user's
                        // temp folder on each call. The text is written there in full and is not
                        // removed by this code.
                        String tempfile = Path.GetTempFileName();

                        using (StreamWriter sw = File.AppendText(tempfile))  // append the mesage to the file.
                        {
                            sw.WriteLine(sb.ToString());
                            sw.Flush();
                        }
                        // Only the description and the temp file's path go into the CSV, at
                        // FileDump level. WriteMessage then applies the level mask and the counted
                        // disk check again.
                        WriteMessage(type, LogLevel.FileDump, dumpDesc + " text result written to file - " + tempfile, currentTime);
                    }
                }   // FileDump != 0
            }
            catch (Exception e)
            {
                Trace.WriteLine("CSVLog.WriteLargeText exception: " + e.Message);
            }
        }

        /// <summary>
        /// WriteLogProc represents the first step for Zaldazo Logging after the determination of the filepath has been established.
        /// This method concisely opens a new file stream with that file path, or returns an existing stream based upon the condition that the file exists or not.
        /// Once this file has been opened, the message is appended to the file, the file is closed, cleaning up all resources along the way.
        /// The stream is written into the log file using WriteLogProc
        /// </summary>
        /// <param name="stateInfo">A custom class type LogMessageInfo which solidifies a collection of deserialized metainforamtion.</param>
        private static void WriteLogProc(Object stateInfo)
        {
            // Anything that isn't a LogMessageInfo is ignored.
            LogMessageInfo msgInfo = stateInfo as LogMessageInfo;

            if (msgInfo != null)
            {
                // fileLock is static, so writes from all instances in one process, whatever their
                // log type, never interleave within a file.
                lock (fileLock)
                {
                    String path = msgInfo.LogPath;

                    // Looks up the file name under the lock. The result may differ from the stored
                    // path, for example after rollover, and it is not copied back to the caller.
                    path = options.GetFileName(path, msgInfo.MessageType);

                    Boolean fileInUse = false;
                    // Retries every 300 ms for as long as AppendText fails because the file is in use
                    // elsewhere. fileLock stays held the whole time, so every other writer in the
                    // process waits. Other IO errors end the loop and lose the message; other
                    // exception types leave the loop and reach WriteMessage's catch.
                    do
                    {
                        if (fileInUse)
                        {
                            // log file in use.
                            // possible reasons are user searching log file.
                            // so try the thread some after some time.
                            Thread.Sleep(300);
                        }
                        try
                        {
                            using (StreamWriter sw = File.AppendText(path))  // append the mesage to the file.
                            {
                                sw.WriteLine(msgInfo.Message);
                                sw.Flush();
                                fileInUse = false;
                            }
                        }
                        catch (IOException ioe)
                        {
                            // Only the first failure for a message is written to the Windows event
                            // log; later retries of the same message are silent.
                            if (!fileInUse)
                            {
                                SystemEventLog sel = new SystemEventLog("Zaldazo CalroTix Logging", "CSVLog");

                                sel.WriteToEventLog(ioe.Message, System.Diagnostics.EventLogEntryType.Warning);
                            }

                            // A sharing or lock violation; any other IO error fails every time.
                            fileInUse = (ioe.HResult & 0xFFFF) == 32 || (ioe.HResult & 0xFFFF) == 33;
                        }
                    } while (fileInUse);
                }
            }
        }

        /// <summary>
        /// WriteLargeLogProc is the method that writes a large text file to a temporary file as represented by a new StreamWriter.
        /// </summary>
        /// <param name="stateInfo">A custom class type LogMessageInfo which solidifies a collection of deserialized metainforamtion.</param>
        private static void WriteLargeLogProc(Object stateInfo)
        {
            // CreateText replaces any existing content of the temp file with the message.
            LogLargeMessageInfo msgInfo = stateInfo as LogLargeMessageInfo;

            if (msgInfo != null)
            {
                using (StreamWriter sw = File.CreateText(msgInfo.TempFile))
                {
                    sw.WriteLine(msgInfo.Message);
                }
            }
        }

        /// <summary>
        /// Retrieves the free and total space of a drive.
        /// </summary>
        /// <param name="lpDirectoryName"></param>
        /// <param name="lpFreeBytesAvailable"></param>
        /// <param name="lpTotalNumberOfBytes"></param>
        /// <param name="lpTotalNumberOfFreeBytes"></param>
        /// <returns></returns>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern int GetDiskFreeSpaceEx(String lpDirectoryName,
                                                    out ulong lpFreeBytesAvailable,
                                                    out ulong lpTotalNumberOfBytes,
                                                     out ulong lpTotalNumberOfFreeBytes);


        /// <summary>
        /// Method for Writing the Environment Information to the Log File
        /// </summary>
        /// <param name="type">The type of log file in which the information should be written.</param>
        /// <param name="currentTime">Represents the current time so as to eliminate LOCKING caused by multithreading GetDateTime.Now unnecessarily.</param>
        public void WriteEnviornmentDump(LogType type, DateTime currentTime)
        {
            // Gathers machine details into one multi-line string and logs it as a single EnvDump
            // message. CsvDelimit's quotes keep its newlines within one CSV field.
            String buf = "";
            try
            {
                ManagementObjectSearcher searcher;
                ManagementObjectCollection results;
                ObjectQuery query;
                String computerName = "localhost";
                ConnectionOptions connection = new ConnectionOptions();
                // Queries the root\cimv2 WMI namespace of the local machine.
                ManagementScope scope = new ManagementScope("\\\\" + computerName + "\\root\\cimv2", connection);

                query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                searcher = new ManagementObjectSearcher(scope, query);
                results = searcher.Get();

                foreach (ManagementObject mo in results)
                {
                    // Adds the OS name, version, computer name and Windows folder for each
                    // operating-system instance.
                    buf += "OS: " + mo["Caption"] + "\nVersion: " + mo["Version"] +
                            "\nComputer Name: " +
                            mo["csname"] +
                            "\nWindows Directory " + mo["WindowsDirectory"] + "\n";
                    // A DNS lookup of the computer name adds one line per address found.
                    IPHostEntry ipe = Dns.GetHostEntry((String)mo["csname"]);
                    IPAddress[] ipad = ipe.AddressList;
                    for (int i = 0; i < ipad.Length; i++)
                    {
                        buf += "IP Address: " + ipad[i].ToString() + "\n";
                    }
                }

                query = new ObjectQuery("SELECT * FROM Win32_ComputerSystem");
                searcher = new ManagementObjectSearcher(scope, query);
                results = searcher.Get();

                foreach (ManagementObject mo in results)
                {
                    // Adds domain, logged-on user name, the time zone's standard name and physical
                    // memory in bytes.
                    buf += "Domain: " + mo["Domain"] + "\nUser Name: " + mo["UserName"]
                        + "\nTime Zone: " + TimeZone.CurrentTimeZone.StandardName
                        + "\nTotal Physical Memory: " + mo["totalphysicalmemory"] + " bytes\n";

                }

                query = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                searcher = new ManagementObjectSearcher(scope, query);
                results = searcher.Get();

                foreach (ManagementObject mo in results)
                {
                    // Adds page-file and virtual-memory totals, both in KB.
                    buf += "Total Page File Space: " + mo["SizeStoredInPagingFiles"] +
                            " KB\nTotal Virtual Memory: " + mo["TotalVirtualMemorySize"] + " KB\n";

                }

                query = new ObjectQuery("SELECT * FROM Win32_processor");
                searcher = new ManagementObjectSearcher(scope, query);
                results = searcher.Get();
                // CPUs are numbered from 1 in the order WMI returns them.
                int cpuNumber = 0;
                foreach (ManagementObject mo in results)
                {
                    cpuNumber++;
                    buf += "CPU " + cpuNumber + " Manufacturer: " + mo["Manufacturer"] + "\nCPU " +
                            cpuNumber + " Name: " + mo["Caption"] + "\nCPU " + cpuNumber + " Speed: " +
                            mo["MaxClockSpeed"] + " MHz\n";
                }

                String[] drives = System.Environment.GetLogicalDrives();
                foreach (String drive in drives)
                {
                    // Drives A: and B: are skipped, matched without regard to case.
                    if ((String.Compare(drive, @"A:\", true) == 0) ||
                       (String.Compare(drive, @"B:\", true) == 0))
                        continue;

                    ulong userBytes = 0;
                    ulong totalBytes = 0;
                    ulong totalFreeBytes = 0;
                    // The return value isn't checked. A drive the call can't read keeps the
                    // initial zeros in the dump.
                    GetDiskFreeSpaceEx(drive, // address of drive (root always contains drive)
                                        out userBytes, // address of avail. bytes (can't be NULL)
                                        out totalBytes, // address of total no. of bytes on drive
                                        out totalFreeBytes); // address of total no. of free bytes

                    // userBytes is the free space available to the calling user; totalFreeBytes is
                    // not written.
                    buf += drive + " " + userBytes + " bytes free\n" + drive + " " + totalBytes +
                            " total bytes\n";
                }
                // Passes the enqueue time, so the dump's timestamp is when it was requested.
                WriteMessage(type, LogLevel.EnvDump, buf, currentTime);
            }
            catch (Exception ex)
            {
                // An error anywhere, such as a failed WMI query or DNS lookup, drops the whole
                // dump; text already gathered is not logged.
                Trace.WriteLine("CSVLog.WriteEnviornmentDump exception: " + ex.Message);
            }
        }

        #region ILog Members

        /// <summary>
        /// IMportant ILog Interface members - methods for writing different types of log messages.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void Error(LogType type, String message)
        {
            // Captures the arguments in a closure and returns at once. The level decides which
            // mask bit WriteMessage checks later on the worker.
            LoadQueue(dt => WriteMessage(type, LogLevel.Error, message, dt));
        }

        /// <summary>
        /// Method to add warning messages to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void Warn(LogType type, String message)
        {
            // Queued like Error; only the level bit differs.
            LoadQueue(dt => WriteMessage(type, LogLevel.Warn, message, dt));
        }

        /// <summary>
        /// Method to add informational messages to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void Info(LogType type, String message)
        {
            // Info messages pass only when the module mask includes the Info bit.
            LoadQueue(dt => WriteMessage(type, LogLevel.Info, message, dt));
        }

        /// <summary>
        /// Method to add debugging informational messages to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public void Debug(LogType type, String message)
        {
            // Debug messages pass only when the module mask includes the Debug bit.
            LoadQueue(dt => WriteMessage(type, LogLevel.Debug, message, dt));
        }

        ///<summary>
        /// Method to add tracing entry messages to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type">The type of log.</param>
        /// <param name="className">The name of the class being inherited.</param>
        /// <param name="methodName">The method being called on.</param>
        public void TraceEnter(LogType type, String className, String methodName)
        {
            LoadQueue(dt =>
            {
                // The entry text is built on the worker thread, in the form "[Entering method]
                // Class.Method".
                String msg = "[Entering method] " + className + "." + methodName;
                WriteMessage(type, LogLevel.Trace, msg, dt);
            });
        }

        ///<summary>
        /// Method to add tracing exit messages to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type">The type of log.</param>
        /// <param name="className">The name of the class being inherited.</param>
        /// <param name="methodName">The method being called on.</param>
        public void TraceExit(LogType type, String className, String methodName)
        {
            LoadQueue(dt =>
            {
                // The exit text mirrors TraceEnter with "[Exiting method]".
                String msg = "[Exiting method] " + className + "." + methodName;
                WriteMessage(type, LogLevel.Trace, msg, dt);
            });
        }

        ///<summary>
        /// Method to add very large string liek messages (error tracing) to be added to the log file through the preconfigured log interface.
        /// </summary>
        /// <param name="type">The type of log.</param>
        /// <param name="dumpDesc">The type of data being dumped.</param>
        /// <param name="text">The text to dump.</param>
        public void LongText(LogType type, String dumpDesc, ref String text)
        {
            // The text is copied into a StringBuilder now, so later changes to the caller's
            // variable don't affect what is written. text itself is not assigned.
            StringBuilder sb = new StringBuilder(text);
            LoadQueue(dt => WriteLargeText(type, dumpDesc, sb, dt));
        }

        ///<summary>
        ///Method to dump the environment statistics such as File Usage, memory uptime and thread information.  This is written to the log file through the API.
        /// </summary>
        public void DumpEnvironment(LogType type)
        {
            // The WMI, DNS and disk queries run later on the worker thread, not on the caller's.
            LoadQueue(dt => WriteEnviornmentDump(type, dt));
        }

        ///<summary>
        ///Method to calculate the log path.
        /// </summary>
        public String LogPath()
        {
            // Returns the log folder, not this instance's file, which is that folder plus the log
            // name and ".csv".
            return OptionsManager.GetLogPath();
        }

        #endregion
    }
}
