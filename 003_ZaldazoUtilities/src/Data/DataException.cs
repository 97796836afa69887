/*
 * Exception subclass whose constructors only pass message and inner exception to Exception.
 */
using System;

namespace Zaldazo.Utilities.Data
{
    class DataException : Exception
    {
        public DataException(string message) : base(message) { }
        public DataException(string message, Exception innerException) : base(message, innerException) { }
    }
}
