/*
 * Creates the ILog for a log type. It chooses a file name and a registry subkey per type, and
 * reads the Format value from the Logging key under HKEY_LOCAL_MACHINE\SOFTWARE. It creates the
 * subkey and a CSV default when they are missing, then builds a CSV, SQL trace or text log to
 * match. Registry errors are traced and leave the CSV format in place. Each call makes a new
 * instance, and the class is also exposed to COM under a fixed GUID.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// LogFactory is the implementation of the ILog interface which is responsible for the bound interactions that provide for
    /// the creation of a log file.  Logfactory is exposed with GUID's to provide for the COM interaction and API implementation.
    /// </summary>
    [Guid("261C3149-2B0D-4F3A-9B41-5ADF070F70A7")]
    [ComVisible(true)]
    public class LogFactory : ILogFactory
    {
        /// <summary>
        /// Log name represents the first term of the filename - it is used for identification purposes.
        /// </summary>
        public const String SqlLogName = "SqlLog";

        /// <summary>
        /// Log name represents the first term of the filename - it is used for identification purposes.
        /// </summary>
        public const String AppLogName = "AppLog";

        /// <summary>
        /// Log name represents the first term of the filename - it is used for identification purposes.
        /// </summary>
        public const String SvcLogName = "SvcLog";

        /// <summary>
        /// Log name represents the first term of the filename - it is used for identification purposes.
        /// </summary>
        public const String SoapLogName = "SoapLog";

        /// <summary>
        /// Method to retrieve a configured log instance based upon the values stored in the registry.  
        /// Based upon the LogType parameter, the log creation provides for specific instances of log types; such as AppLog, SqlLog, or SvcLog.
        /// </summary>
        /// <param name="type">The log type argument can be have one of three values - AppLog, SqlLog or SvcLog.  Those values denote the
        /// application-based logging, sql-based logging, or service-based logging.</param>
        /// <returns>An instance of an ILog object.</returns>
        public static ILog GetInstance(LogType type)
        {
            // Stays empty only when the type is not one of the four handled below; an empty name
            // makes the method return null.
            String logName = "";
            // The CSV default stands whenever the registry can't be read.
            LogFormatType lft = LogFormatType.CSVLog;
            RegistryKey subkey = null;

            try
            {
                // A per-type subkey (App, Soap, Sql or Svc) is added to this base path.
                String subkeyName = "SOFTWARE\\Zaldazo Industrial Software Corporation\\Logging";

                // first determine which log type to create
                if (type == LogType.AppLog)
                {
                    subkeyName += "\\App";
                    logName = AppLogName;
                }
                else if (type == LogType.SoapLog)
                {
                    subkeyName += "\\Soap";
                    logName = SoapLogName;
                }
                else if (type == LogType.SqlLog)
                {
                    subkeyName += "\\Sql";
                    logName = SqlLogName;
                }
                else if (type == LogType.SvcLog)
                {
                    subkeyName += "\\Svc";
                    logName = SvcLogName;
                }
                else
                {
                    // This throw is caught by the outer catch of this method, so an unknown type
                    // ends in a Trace line and a null return rather than an exception.
                    throw new Exception("LogFactory.GetInstance exception - unknown log type");
                }

                // now get the log format
                subkey = Registry.LocalMachine.CreateSubKey(subkeyName);

                // CreateSubKey opens or creates the key for writing. Under HKEY_LOCAL_MACHINE that
                // needs write access; if it throws, the outer catch keeps the CSV default.
                Int32 val = Convert.ToInt32(LogFormatType.CSVLog);

                try
                {
                    // Format holds the number of a LogFormatType member.
                    Object obj = subkey.GetValue("Format");

                    if (obj == null)
                    {
                        // A missing value is written as the CSV default so later calls find one.
                        subkey.SetValue("Format", val);
                    }

                    val = Convert.ToInt32(obj);
                }
                catch (Exception e)
                {
                    // If reading or converting fails, val keeps the CSV default set above.
                    Trace.WriteLine("LogFactory.GetInstance - exception getting format " + e.Message);
                }

                // The cast doesn't validate the number. A value matching no member reaches the
                // default case below.
                lft = (LogFormatType)val;
            }
            catch (Exception e)
            {
                Trace.WriteLine("LogFactory.GetInstance exception getting log format " + e.Message);
            }
            finally
            {
                // The key is closed in finally, whether or not the reads succeeded.
                if (subkey != null)
                    subkey.Close();
            }
            ILog logInstance = null;

            // With no log name, no instance is built and null is returned; AppLog checks for that.
            if (logName != "")
            {
                switch (lft)
                {
                    case LogFormatType.CSVLog:
                        logInstance = new CSVLog(logName);
                        break;
                    case LogFormatType.SqlTraceLog:
                        logInstance = new SqlTraceLog(logName);
                        break;
                    case LogFormatType.TextLog:
                        logInstance = new TextLog(logName);
                        break;
                    // This throw is outside the try, so an unrecognised format reaches the caller
                    // as an exception.
                    default:
                        throw new Exception("LogFactory.GetInstance - Unknown log format specified");
                }
            }

            return logInstance;
        }

        /// <summary>
        /// GetInstanceInterop provides Interface APi through the LogFactory - this is used to retrieve interop log instance information from the .Net Framework.
        /// Such results can be interpreted by C# code and viceversa.
        /// </summary>
        /// <param name="type">The type of log that should be retrieved.</param>
        /// <returns>An interop or .Net interpretable log instance.</returns>
        public ILog GetInstanceInterop(LogType type)
        {
            // COM clients call instance methods, not statics, so this wrapper exposes GetInstance
            // to them.
            return GetInstance(type);
        }
    }
}
