using System;

namespace CalroTix.xTend.API
{
    /// <summary>
    /// This class is the base for the custom attributes that will be added to the WCF service interfaces.
    /// </summary>
    internal abstract class WCFBaseTimeout : Attribute
    {
        #region Properties

        /// <summary>
        /// Gets the timeout.
        /// </summary>
        /// <value>The timeout.</value>
        public TimeSpan Timeout
        {
            get { return TimeSpan.FromMinutes(TimeoutMinutes); }
        }

        /// <summary>
        /// Gets or sets the timeout minutes.
        /// </summary>
        /// <value>The timeout minutes.</value>
        protected double TimeoutMinutes { get; set; }

        #endregion
    }

    /// <summary>
    /// This is a very simple class that will define a public receive timeout value for a WCF service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    internal class WCFReceiveTimeout : WCFBaseTimeout
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WCFReceiveTimeout"/> class.
        /// </summary>
        /// <param name="timeoutMinutes">The timeout minutes.</param>
        public WCFReceiveTimeout(double timeoutMinutes)
        {
            TimeoutMinutes = timeoutMinutes;
        }
    }

    /// <summary>
    /// This is a very simple class that will define a public send timeout value for a WCF service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Interface)]
    internal class WCFSendTimeout : WCFBaseTimeout
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WCFSendTimeout"/> class.
        /// </summary>
        /// <param name="timeoutMinutes">The timeout minutes.</param>
        public WCFSendTimeout(double timeoutMinutes)
        {
            TimeoutMinutes = timeoutMinutes;
        }
    }
}
