/*
 * Forwards service log messages to one shared logger obtained from the factory, tagging each call
 * with the service log type; a null logger turns every method into a no-op.
 */
using System;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Responsible of logging diagnostic svc messages
    /// </summary>
    public class SvcLog
    {
        private static readonly ILog log = LogFactory.GetInstance(LogType.SvcLog);


        /// <summary>
        /// Each method is a thin pass-through; any filtering by level happens inside the logger.
        /// </summary>
        public static void Info(string msg)
        {
            if (log != null)
                log.Info(LogType.SvcLog, msg);
        }

        public static void Warn(string msg)
        {
            if (log != null)
                log.Warn(LogType.SvcLog, msg);
        }

        public static void Error(string msg)
        {
            if (log != null)
                log.Error(LogType.SvcLog, msg);
        }


        /// <summary>
        /// Writes to log the exception information in a single string. This information includes:
        /// exception message
        /// exception source
        /// exception stack trace
        /// </summary>
        /// <param name="ex"></param>		
        public static void Error(Exception ex)
        {
            // Formats the message, source and stack trace as one newline-separated entry; an
            // exception thrown while building or sending it, such as from a null argument, is
            // caught and sent to the trace listeners instead of reaching the caller.
            try
            {
                if (log != null)
                {
                    log.Error(LogType.SvcLog,
                        "Exception:" +
                        "\nMessage:" + ex.Message +
                        "\nSource:" + ex.Source +
                        "\nStack Trace:" + ex.StackTrace);
                }
            }
            catch (Exception e2)
            {
                System.Diagnostics.Trace.WriteLine("AppLog.Error exception " + e2.Message);
            }
        }

        public static void Debug(string msg)
        {
            if (log != null)
                log.Debug(LogType.SvcLog, msg);
        }

        public static void TraceEnter(string className, string methodName)
        {
            if (log != null)
                log.TraceEnter(LogType.SvcLog, className, methodName);
        }

        public static void TraceExit(string className, string methodName)
        {
            if (log != null)
                log.TraceExit(LogType.SvcLog, className, methodName);
        }

        public static void LongText(string dumpDesc, ref string text)
        {
            if (log != null)
                log.LongText(LogType.SvcLog, dumpDesc, ref text);
        }

        /// <summary>
        /// Asks the logger for an environment dump tagged with the service log type; what is
        /// gathered is up to the logger.
        /// </summary>
        public static void DumpEnvironment()
        {
            if (log != null)
                log.DumpEnvironment(LogType.SvcLog);
        }
    }
}
