using System.Linq;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// A message whose length is too long to be stored in the log queue.  Instead, the message is stored in a
    /// temporary file that this class identifies.  When the message is extracted, the message is read from
    /// the file.
    /// </summary>
    public class LogLargeMessageInfo : LogMessageInfo
    {
        /// <summary>
        /// The temp file containing the message
        /// </summary>
        public readonly string TempFile;

        /// <summary>
        /// Initializes the message, temporary file path, and type
        /// </summary>
        /// <param name="message">The message body.  This is simply the first line of the message and is used for the filename</param>
        /// <param name="tempFile">The temp file path</param>
        /// <param name="type">The message type</param>
        public LogLargeMessageInfo(ref string message, string tempFile, LogType type)
            : base(ref message, type, tempFile)
        {
            TempFile = tempFile;
        }
    }
}
