/*
 * Base exception that carries a server-side stack trace across serialization: GetObjectData stores
 * it under the key "serverStackTrace", and the deserializing constructor reads the same key back.
 */
using System;
using System.Runtime.Serialization;
namespace Zaldazo.Utilities
{
    [Serializable]
    public abstract class ZaldazoExceptionBase : Exception
    {
        public string ServerStackTrace
        {
            get { return serverStackTrace; }
        }
        internal string serverStackTrace = "";

        public ZaldazoExceptionBase() { }

        public ZaldazoExceptionBase(string message)
            : base(message) { }

        public ZaldazoExceptionBase(string message, Exception innerException)
            : base(message, innerException) { }

        public ZaldazoExceptionBase(SerializationInfo info, StreamingContext context) : base (info, context)
        {
            if (info != null)
            {
                serverStackTrace = (string)info.GetValue("serverStackTrace", typeof(string));
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            // If no server trace was set, the exception's own StackTrace is stored, so the
            // receiving side sees where the exception was thrown on the sending side.
            if (string.IsNullOrEmpty(this.serverStackTrace))
                this.serverStackTrace = this.StackTrace;
            if (info != null)
            {
                info.AddValue("serverStackTrace", this.serverStackTrace, typeof(string));
            }
        }
    }
}
