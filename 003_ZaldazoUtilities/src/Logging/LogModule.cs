/*
 * Pairs a module name with an integer log level and an enabled flag, and keeps such modules in an
 * untyped list that can be searched by name. ToString returns the bare name, so a module prints as
 * just that name.
 */
using System;
using System.Collections;

namespace Zaldazo.Utilities.Logging
{
    class LogModule
    {
        public override string ToString()
        {
            return name;
        }

        #region Fields

        private string name = "";
        private int logLevel;
        private bool enabled;

        #endregion Fields

        #region Constructors

        public LogModule (string name, int logLevel, bool enabled)
        {            
            this.name = name;
            this.logLevel = logLevel;
            this.enabled = enabled;            
        }

        #endregion Constructors

        #region Properties

        public string Name
        {
            get { return name; } 
            set { name = value; }
        }

        public int LogLevel 
        {
            get { return logLevel; }
            set { logLevel = value; }
        }

        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        #endregion Properties

    }

    class ModuleArray : ArrayList
    {

        /// <summary>
        /// Walks the list in insertion order and returns the first module whose name matches
        /// ignoring case, or null when none does; every element must be a LogModule or the loop's
        /// cast throws.
        /// </summary>
        public LogModule Find(string name)
        {

            LogModule module = null;
            foreach (LogModule logModule in this)
            {
                if  (String.Compare (logModule.Name, name, true) == 0)
                {
                    module = logModule; 
                    break;
                }
            }

            return module;
        }
    }
}
