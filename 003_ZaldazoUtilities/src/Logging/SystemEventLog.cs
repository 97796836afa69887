using System.Diagnostics;

namespace Zaldazo.Utilities.Logging
{
    class SystemEventLog
    {
        readonly string Application;
        readonly string EventLogName;

        public SystemEventLog(string app, string log)
        {
            Application = app;
            EventLogName = log;
            //if the source does not exist, we need to create it as this requires admin rights
            if (!EventLog.SourceExists(Application))
            {
                EventLog.CreateEventSource(Application, EventLogName);
            }
        }

        public void WriteToEventLog(string message, EventLogEntryType type)
        {            
            EventLog.WriteEntry(Application, message, type);
        }
    }
}
