/*
 * Routes SOAP trace messages through one shared logger obtained from the factory when the class is
 * first used, tagging every call with the SOAP log type. When the factory yields null, each method
 * does nothing, so callers never need their own check.
 */
namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Responsible of logging diagnostic soap trace messages
    /// </summary>
    public class SoapLog
    {
        /// <summary>
        /// Being static readonly, a null result is never retried, so SOAP logging stays off for the
        /// life of the class.
        /// </summary>
        private static readonly ILog log = LogFactory.GetInstance(LogType.SoapLog);

        public static void Info(string msg)
        {
            if (log != null)
                log.Info(LogType.SoapLog, msg);
        }

        public static void Warn(string msg)
        {
            if (log != null)
                log.Warn(LogType.SoapLog, msg);
        }

        public static void Error(string msg)
        {
            if (log != null)
                log.Error(LogType.SoapLog, msg);
        }

        public static void Debug(string msg)
        {
            if (log != null)
                log.Debug(LogType.SoapLog, msg);
        }

        public static void TraceEnter(string className, string methodName)
        {
            if (log != null)
                log.TraceEnter(LogType.SoapLog, className, methodName);
        }

        public static void TraceExit(string className, string methodName)
        {
            if (log != null)
                log.TraceExit(LogType.SoapLog, className, methodName);
        }

        public static void LongText(string dumpDesc, ref string text)
        {
            if (log != null)
                log.LongText(LogType.SoapLog, dumpDesc, ref text);
        }
    }
}
