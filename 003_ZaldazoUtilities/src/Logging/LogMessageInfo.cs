using System.Linq;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Holder for a log message
    /// </summary>
    public class LogMessageInfo
    {
        /// <summary>
        /// The message to log
        /// </summary>
        public readonly string Message;

        /// <summary>
        /// The type of the message
        /// </summary>
        public readonly LogType MessageType;

        /// <summary>
        /// The severity level of the message
        /// </summary>
        public readonly LogLevel Level;

        /// <summary>
        /// Named log path
        /// </summary>
        public readonly string LogPath;

        /// <summary>
        /// Initializes the message type and named path that the message is intended fo
        /// </summary>
        /// <param name="type">The type of the message</param>
        /// <param name="logPath">The named path that the message is logged to</param>
        private LogMessageInfo(LogType type, string logPath)
        {
            MessageType = type;
            LogPath = logPath;
        }

        /// <summary>
        /// Creates a new LogMessageInfo object
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="type">The type of message</param>
        /// <param name="logPath">The path of the log to log the message to</param>
        public LogMessageInfo(string message, LogType type, string logPath)
            : this(type, logPath)
        {
            Message = message;
        }

        /// <summary>
        /// Creates a new LogMessageInfo object
        /// </summary>
        /// <param name="message">The message to log</param>
        /// <param name="type">The type of message</param>
        /// <param name="logPath">The path of the log to log the message to</param>
        /// <param name="level">The severity level of the message</param>
        public LogMessageInfo(string message, LogType type, string logPath, LogLevel level)
            : this(message, type, logPath)
        {
            Level = level;
        }

        /// <summary>
        /// Initializes the LogMessageInfo message.  This is intended for use by derived classes and should not be used from this class so it has been marked
        /// as protected to prevent others from using it.
        /// </summary>
        /// <param name="message">The message passed in by reference for performance</param>
        /// <param name="type">The type of message</param>
        /// <param name="logPath">The named path the message will be logged to</param>
        protected LogMessageInfo(ref string message, LogType type, string logPath)
            : this(type, logPath)
        {
            Message = message;
        }
    }
}
