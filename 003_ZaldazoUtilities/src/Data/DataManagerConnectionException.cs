/*
 * A serializable exception derived from ZaldazoExceptionBase that passes an optional message, or
 * serialized state, straight to the base class.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zaldazo.Utilities.Data
{
    [Serializable()]
    public class DataManagerConnectionException : ZaldazoExceptionBase
    {
        public DataManagerConnectionException() { }

        public DataManagerConnectionException(string message) : base(message) { }

        /// <summary>
        /// Deserialization constructor that rebuilds the exception from SerializationInfo.
        /// </summary>
        public DataManagerConnectionException(SerializationInfo info, StreamingContext context) : base (info, context) { }
    }
}
