/*
 * Gives application code static logging calls that forward to one shared ILog, created from
 * LogFactory for the AppLog type when the class is first used. Every forwarding method does
 * nothing when the factory returned null, so callers never need their own checks. IsEnabled does
 * not use that instance at all: it builds an OptionsManager and scans the configured application
 * modules. GetLogPath also goes straight to OptionsManager.
 */
using System;
using System.Diagnostics;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// AppLog represents the class which handles logging for specific applications or executables.   
    /// </summary>
    public class AppLog
    {
        /// <summary>
        /// The log instance used for application logging.
        /// </summary>
        static ILog log = LogFactory.GetInstance(LogType.AppLog);

        /// <summary>
        /// Method for adding information to the log file through a logging object.
        /// </summary>
        /// <param name="msg">Message to be added to the log file</param>
        public static void Info(String msg)
        {
            // Same null guard as every forwarding method: with no log instance the call is simply
            // dropped.
            if (log != null)
            {
                // The ILog methods take the log type on every call, so AppLog is passed again even
                // though the instance was created for it.
                log.Info(LogType.AppLog, msg);
            }
        }

        /// <summary>
        /// Method for inserting a warning into the log file through a logging object.
        /// </summary>
        /// <param name="msg">Message to be added to the log file.</param>
        public static void Warn(String msg)
        {
            if (log != null)
            {
                log.Warn(LogType.AppLog, msg);
            }
        }

        /// <summary>
        /// Method for inserting an error into the log file through a logging object.
        /// </summary>
        /// <param name="msg">Message to be added to the log file.</param>
        public static void Error(String msg)
        {
            // No try block here or in the other plain forwards; only the Exception overload below
            // catches errors.
            if (log != null)
                log.Error(LogType.AppLog, msg);
        }

        /// <summary>
        /// Method for inserting an error based upon an exception
        /// </summary>
        /// <param name="ex"></param>
        public static void Error(Exception ex)
        {
            // The exception text is built here on the caller's thread. Any failure from building
            // it or from the log goes to Trace and never reaches the caller.
            try
            {
                if (log != null)
                    log.Error(LogType.AppLog, ExceptionStringBuilder.BuildExceptionMessage(ex, false));

            }
            catch (Exception e)
            {
                Trace.WriteLine("AppLog.Error exception " + e.Message);
            }
        }

        /// <summary>
        /// Method to test to see if the log is active.
        /// </summary>
        /// <param name="appName">The program to be checked for logging.</param>
        /// <returns>A boolean testing the accuracy of the application logging status.</returns>
        public static bool IsEnabled(String appName)
        {
            // Starts false and becomes true only when application logging is on and an enabled
            // module's name matches appName.
            bool enabled = false;
            OptionsManager options = new OptionsManager();
            if (options.AppLogEnabled)
            {
                // Each module has its own Enabled flag. A module that matches but is disabled is
                // skipped, and the search goes on.
                ModuleArray m = options.AppModuleArray;
                foreach (LogModule mod in m)
                {
                    if (mod.Enabled)
                    {
                        // The comparison ignores case. Example: an enabled module named "App.exe"
                        // matches an appName of "app.EXE".
                        if (String.Compare(mod.Name, appName, true) == 0)
                        {
                            enabled = true;
                            // The first enabled match ends the search.
                            break;
                        }
                    }
                }
            }
            
            // False also when application logging is switched off as a whole, whatever the modules
            // say.
            return enabled;
        }

        /// <summary>
        /// Method to add debuging information to the log file.
        /// </summary>
        /// <param name="msg">Message to be added to the log file</param>
        public static void Debug(String msg)
        {
            // Whether Debug messages appear depends on the level mask the log instance checks when
            // it writes.
            if (log != null)
                log.Debug(LogType.AppLog, msg);
        }

        /// <summary>
        /// Logs a tracing enter event.
        /// </summary>
        /// <param name="className">The classname in which the tracing occurs.</param>
        /// <param name="methodName">The method in which the tracing occurs.</param>
        public static void TraceEnter(String className, String methodName)
        {
            // TraceEnter and TraceExit are separate calls, so the caller keeps them paired around
            // the traced method.
            if (log != null)
                log.TraceEnter(LogType.AppLog, className, methodName);
        }

        /// <summary>
        /// Logs a tracing exit event.
        /// </summary>
        /// <param name="className">The classname in which the tracing occurs.</param>
        /// <param name="methodName">The method in which the tracing occurs.</param>
        public static void TraceExit(String className, String methodName)
        {
            // Forwards the exit event under the same log type as TraceEnter.
            if (log != null)
                log.TraceExit(LogType.AppLog, className, methodName);
        }

        /// <summary>
        /// Logs a string that would've make the log huge by the sheer display.   
        /// </summary>
        /// <param name="dumpDesc">Description of the type of small string to dump.</param>
        /// <param name="text">The small string to dump.</param>
        public static void LongText(String dumpDesc, ref String text)
        {
            // The text is passed on by reference as received; this method neither reads nor
            // changes it.
            if (log != null)
                log.LongText(LogType.AppLog, dumpDesc, ref text);
        }
           
        /// <summary>
        /// Method to dump the current environment status to the log file.
        /// </summary>
        public static void DumpEnvironment()
        {
            // Queues a dump of machine details in the shared log, if an instance exists.
            if (log != null)
                log.DumpEnvironment(LogType.AppLog);
        }

        /// <summary>
        /// Method to call autonomically to the OptionsManager to extract the file path of the current log file.  file path is retrieved to allow for logging file access and modification.
        /// </summary>
        /// <returns>A file path for the location of the log file.</returns>
        public static String GetLogPath()
        {
            // Doesn't go through the log instance, so it returns a path even when the instance is
            // null.
            return OptionsManager.GetLogPath();
        }
    }
}
