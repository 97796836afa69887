/*
 * Provides an xTendExceptionBase subtype that can carry a TransportOrderErrorType code; among the
 * constructors only the error-type one sets ErrorType, so the others leave it at General, the
 * enum's zero value.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    [Serializable()]
    public class TransportOrderException : xTendExceptionBase
    {
        public TransportOrderException() : base()
        { }

        /// <summary>
        /// Chains implicitly to the base parameterless constructor, so the message is the base
        /// default rather than one describing the error type.
        /// </summary>
        public TransportOrderException(TransportOrderErrorType errorType)
        {
            this.ErrorType = errorType;
        }

        public TransportOrderException(string message) : base(message)
        { }

        public TransportOrderException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

        public TransportOrderErrorType ErrorType { get; protected set; }

        public enum TransportOrderErrorType
        {
            General,
            UIDIncorrect,
            FailedToGenerateNewUID
        }
    }
}
