/*
 * Supplies a serializable exception with no members of its own, told apart from sibling
 * xTendExceptionBase types by its class rather than by extra data.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    [Serializable()]
    public class CheckedOutException : xTendExceptionBase
    {
        public CheckedOutException() : base()
        { }

        public CheckedOutException(string message) : base(message)
        { }

        public CheckedOutException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }
}
