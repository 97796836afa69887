/*
 * Forwards SQL trace messages to the shared SQL logger, dropping debug entries whose leading
 * duration is below the configured threshold.
 */
using System;
namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Responsible of logging diagnostic sql trace messages
    /// </summary>
    public class SqlLog
    {
        private static readonly ILog log = LogFactory.GetInstance(LogType.SqlLog);

        public static void Debug(string msg)
        {
            if (log != null)
            {
                int sqlThreshold = OptionsManager.GetSqlThreshold();
                if (sqlThreshold > 0)
                {
                    try
                    {
                        // Reads the text before the first space as seconds: with a threshold of 2,
                        // "0.5 SELECT..." is skipped and "3.1 SELECT..." is logged; a message
                        // without a parsable leading number throws here and is logged anyway.
                        double timeInSeconds = Convert.ToDouble(msg.Substring(0, msg.IndexOf(" ")));
                        if (timeInSeconds < sqlThreshold)
                        {
                            return;
                        }
                    }
                    catch (Exception)
                    {
                      
                    }
                }

                log.Debug(LogType.SqlLog, msg);
            }
        }

        public static void Error(string msg)
        {
            if (log != null)
                log.Error(LogType.SqlLog, msg);
        }
    }
}
