/*
 * Gives a distinct xTendExceptionBase subtype whose default, message and deserialization
 * constructors do nothing beyond calling the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    [Serializable()]
    public class InvalidParameterException : xTendExceptionBase
    {
        public InvalidParameterException() : base()
        { }

        public InvalidParameterException(string message) : base(message)
        { }

        public InvalidParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }
}
