/*
 * Writes SQL trace lines to a text file through a per-instance background thread, so callers don't
 * wait on disk I/O. Error, Warn and Debug queue a closure with the enqueue time and signal an
 * event; the thread runs each closure, which filters by the configured level mask, skips writing
 * while disk space is low, lets the options object roll the file over and then appends under a
 * lock shared by every instance of this class. The other ILog calls only emit a trace warning.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Concurrent;
using System.Threading;

namespace Zaldazo.Utilities.Logging
{

    /// <summary>
    /// Summary description for SqlTraceLog.
    /// </summary>
    public class SqlTraceLog : ILog
    {
        /// <summary>
        /// Shared by all instances: the options object handles rollover and file-name resolution,
        /// and the lock keeps instances of this class from rolling over or appending at the same
        /// time.
        /// </summary>
        private static OptionsManager options = new OptionsManager();
        private static object fileLock = new object();


        // Constants for threshold cache check and gc          
        private const int CheckThreshCount = 500;
        private const int GCount = 10000;
        private string logPath = "";
        private string execName = "";
        /// <summary>
        /// Counts admitted messages since the last disk-space query; only the log thread updates
        /// this and thresholdExceeded, since WriteMessage runs only from queued closures.
        /// </summary>
        private int currentCheckCounter = 0;
        bool thresholdExceeded = false;

        private ConcurrentQueue<Tuple<Action<DateTime>, DateTime>> logQueue;
        private AutoResetEvent queueSignal;
        private Thread logThread;

        private int gcCounter = 0;


        public SqlTraceLog(string logName)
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
                    // A background thread, so it does not keep the process alive; one is started
                    // per instance.
                    logThread = new Thread(Run);
                    logThread.IsBackground = true;
                    logThread.Start();
                }

                // The file is the configured log directory plus logName and ".txt", and execName,
                // the running executable's file name, selects the level mask; if anything here
                // throws, the fields not yet set stay empty.
                this.logPath = Path.Combine(OptionsManager.GetLogPath(), logName + ".txt");
                string[] commandLineArgs = Environment.GetCommandLineArgs();
                execName = Path.GetFileName(commandLineArgs[0]);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("SqlTraceLog.Initialize exception: " + ex.Message);
            }
        }

        private void Run()
        {
            // When items are already queued the wait is skipped; otherwise the thread blocks until
            // LoadQueue signals. Several signals collapse into one, which is harmless because the
            // inner loop drains everything queued.
            while (!logQueue.IsEmpty || queueSignal.WaitOne())
            {  
                Tuple<Action<DateTime>, DateTime> tuple = null;
                while (logQueue.TryDequeue(out tuple))
                {
                    try
                    {
                        // Exceptions from a closure are swallowed so one bad message cannot end
                        // the thread.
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
            Tuple<Action<DateTime>, DateTime> logItem = new Tuple<Action<DateTime>, DateTime>(action, DateTime.Now);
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

                // The configured value is a bit mask of enabled levels: with a mask of 6, levels
                // valued 2 or 4 pass and a level valued 1 is dropped.
                if ((logLevel & Convert.ToInt32(level)) != 0)
                {
                    // The disk query runs on the 501st admitted message and every 500th after;
                    // until the first query the threshold counts as not exceeded, and between
                    // queries the cached answer decides.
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

                    // Rollover is given the same lock WriteLogProc takes and runs first, so the
                    // append below resolves the file name after any rollover.
                    options.ValidateRollover(logPath, type, fileLock);

                    WriteLogProc(new LogMessageInfo(message, type, logPath, level));
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("SqlTraceLog.WriteMessage exception " + e.Message);
                Trace.WriteLine("SqlTraceLog.logPath = " + logPath);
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

                    // The stored path is a base name; the options object maps it and the log type
                    // to the file actually appended to.
                    logPath = options.GetFileName(logPath, logMessageInfo.MessageType);

                    bool logFileLocked = false;

                    // The lock is held through every retry, so other writers of this class wait
                    // while the file is busy; only the first failure of a message goes to the
                    // event log.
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
                                // The message is written raw, with no timestamp or other columns;
                                // only errors get a prefix.
                                if (logMessageInfo.Level == LogLevel.Error)
                                {
                                    writer.Write("*** ERROR: ");
                                }

                                writer.Write(logMessageInfo.Message);
                                writer.WriteLine();

                                // In msdev debug added the following to highlight sql statements
                                if (logMessageInfo.Level == LogLevel.Debug)
                                {
                                    writer.WriteLine("go");
                                }

                                writer.Flush();
                                writer.Close();
                                logFileLocked = false;
                            }
                        }
                        catch (IOException e)
                        {
                            if (!logFileLocked)
                            {
                                SystemEventLog logger = new SystemEventLog("Zaldazo CalroTix Logging", "SqlTraceLog");
                                logger.WriteToEventLog(e.Message, EventLogEntryType.Warning);
                            }

                            // Retry only while the file is in use elsewhere (sharing or lock violation); any other IO error fails every time
                            logFileLocked = (e.HResult & 0xFFFF) == 32 || (e.HResult & 0xFFFF) == 33;
                        }
                    } while (logFileLocked);
                }
            }
        }      

        #region ILog Members

        /// <summary>
        /// Returns at once; level filtering happens later on the log thread, so a message is queued
        /// even when its level is off.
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
            // Only Error, Warn and Debug reach the file; this and the other unsupported calls just
            // emit a trace warning.
            Trace.WriteLine("SqlTraceLog.Info - WARNING Info not valid for sql trace log");
        }

        public void Debug(LogType type, string message)
        {
            Action<DateTime> action = dt =>
                      {
                          WriteMessage(type, LogLevel.Debug, message, dt);
                      };

            LoadQueue(action);          
        }

        public void TraceEnter(LogType type, string className, string methodName)
        {
            Trace.WriteLine("SqlTraceLog.Info - WARNING TraceEnter not valid for sql trace log");
        }

        public void TraceExit(LogType type, string className, string methodName)
        {
            Trace.WriteLine("SqlTraceLog.Info - WARNING TraceExit not valid for sql trace log");
        }

        public void LongText(LogType type, string dumpDesc, ref string text)
        {
            Trace.WriteLine("SqlTraceLog.Info - WARNING LongText not valid for sql trace log");
        }

        public void DumpEnvironment(LogType type)
        {
            Trace.WriteLine("SqlTraceLog.Info - WARNING DumpEnvironment not valid for sql trace log");
        }

        public string LogPath()
        {
            return OptionsManager.GetLogPath();
        }

        #endregion
    }
}
