/*
 * Defines a serializable exception type with no data of its own; each of its three constructors
 * only forwards its arguments to xTendExceptionBase.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    [Serializable()]
    public class ApprovalNotPendingException : xTendExceptionBase
    {
        public ApprovalNotPendingException() : base()
        { }

        public ApprovalNotPendingException(string message) : base(message)
        { }

        public ApprovalNotPendingException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }
    }
}
