/*
 * Rebuilds a caught exception as a serializable one that keeps the caught exception's Data, stack
 * trace and Source, and serializes Data under "serverData" alongside the fields the base class
 * stores.
 */
using System;
using System.Runtime.Serialization;
using System.Collections;

namespace Zaldazo.Utilities
{
    [Serializable]
    public sealed class ZaldazoServerConvertedException : ZaldazoExceptionBase
    {
        private IDictionary serverData;

        /// <summary>
        /// The new exception's inner exception is the caught exception's InnerException, not the
        /// caught exception itself, and the caught exception's own message is replaced by the given
        /// message.
        /// </summary>
        public ZaldazoServerConvertedException(string message, Exception exception): base(message, exception.InnerException)
        {
            serverData = exception.Data;
            serverStackTrace = exception.StackTrace;
            this.Source = exception.Source ;
        }

        public ZaldazoServerConvertedException(SerializationInfo info, StreamingContext context): base(info, context)
        {
            if (info != null)
            {
                serverData = (IDictionary)info.GetValue("serverData", typeof(IDictionary));
                this.Source = (string)info.GetValue("Source", typeof(string));
            }
            
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            if (info != null)
            {
                info.AddValue("serverData", this.serverData, typeof(IDictionary));
            }
        }
        public IDictionary ServerData
        {
            get { return serverData; }
        }
    }
}
