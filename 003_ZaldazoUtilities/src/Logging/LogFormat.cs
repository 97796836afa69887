using System;

namespace Zaldazo.Utilities.Logging
{
    /// <summary>
    /// Which information should be included in the log comments
    /// </summary>
    internal class LogFormat
    {
        /// <summary>
        /// The file shows the date and time that the comment was saved
        /// </summary>
        private bool showDateTime;

        /// <summary>
        /// The file shows the process id which created the log comment
        /// </summary>
        private bool showProcessId;

        /// <summary>
        /// The file shows the thread id that the log comment was created by
        /// </summary>
        private bool showThreadId;

        /// <summary>
        /// The file shows the working set bytes of the process that created the log comment
        /// </summary>
        private bool showWorkingSet;

        /// <summary>
        /// The file shows the module that created the log comment
        /// </summary>
        private bool showModuleName;

        /// <summary>
        /// The file shows the type of log comment
        /// </summary>
        private bool showMessageLevel;

        /// <summary>
        /// When saved to the log, this is the layout of the log comment
        /// </summary>
        private LogFormatType format;

        /// <summary>
        /// The file shows the date and time of log comment
        /// </summary>
        public bool ShowDateTime
        {
            get
            {
                return showDateTime;
            }
            set
            {
                showDateTime = value;
            }
        }

        /// <summary>
        /// The file shows the process id of the log comment
        /// </summary>
        public bool ShowProcessId
        {
            get
            {
                return showProcessId;
            }
            set
            {
                showProcessId = value;
            }
        }

        /// <summary>
        /// The file shows the thread id of the log comment
        /// </summary>
        public bool ShowThreadId
        {
            get
            {
                return showThreadId;
            }
            set
            {
                showThreadId = value;
            }
        }

        /// <summary>
        /// The file shows the working set information of the process that created the log comment
        /// </summary>
        public bool ShowWorkingSet
        {
            get
            {
                return showWorkingSet;
            }
            set
            {
                showWorkingSet = value;
            }
        }

        /// <summary>
        /// The file shows the module which created the log comment
        /// </summary>
        public bool ShowModuleName
        {
            get
            {
                return showModuleName;
            }
            set
            {
                showModuleName = value;
            }
        }

        /// <summary>
        /// The file shows the type of log comment
        /// </summary>
        public bool ShowMessageLevel
        {
            get
            {
                return showMessageLevel;
            }
            set
            {
                showMessageLevel = value;
            }
        }

        /// <summary>
        /// The layout of the log comment when saved to a file
        /// </summary>
        public LogFormatType Format
        {
            get
            {
                return format;
            }
            set
            {
                format = value;
            }
        }

        /// <summary>
        /// Initializes the information to show in the log file
        /// </summary>
        public LogFormat()
        {
        }

        /// <summary>
        /// Loads a <see cref="LogFormat"/> object by scanning an xml element
        /// </summary>
        /// <param name="formatElement">The xml element containing the log information for what to show in the log file</param>
        public void LoadXml(System.Xml.XmlElement formatElement)
        {
            Format = (LogFormatType)Convert.ToInt32(formatElement.GetAttribute("fileFormat"));
            ShowDateTime = Convert.ToBoolean(formatElement.GetAttribute("showDateTime"));
            ShowMessageLevel = Convert.ToBoolean(formatElement.GetAttribute("showMessageLevel"));
            ShowModuleName = Convert.ToBoolean(formatElement.GetAttribute("showModuleName"));
            ShowProcessId = Convert.ToBoolean(formatElement.GetAttribute("showProcessId"));
            ShowThreadId = Convert.ToBoolean(formatElement.GetAttribute("showThreadId"));
            ShowWorkingSet = Convert.ToBoolean(formatElement.GetAttribute("showWorkingSet"));
        }
    }
}
