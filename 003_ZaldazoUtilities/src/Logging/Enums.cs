/*
 * Logging settings. LogLevel values are distinct powers of two, so levels can be combined with OR;
 * for example, Error|Warn is 0x3.
 */
namespace Zaldazo.Utilities.Logging
{
    public enum LogFormatType
    {
        CSVLog, SqlTraceLog, TextLog
    }

    public enum LogLevel
    {
        Error = 0x1, Warn = 0x2, Info = 0x4, Debug = 0x8, Trace = 0x10, FileDump = 0x20, EnvDump = 0x40
    }

    public enum LogType
    {
        SqlLog, SoapLog, AppLog, SvcLog
    }

    public enum RolloverType
    {
        NoRollover, TimeBased, SizeBased
    }

    public enum RolloverTimes
    {
        Hourly, Daily, Weekly, Monthly
    }
}
