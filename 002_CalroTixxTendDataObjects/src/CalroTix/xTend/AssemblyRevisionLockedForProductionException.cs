/*
 * Declares an exception under xTendExceptionBase whose constructors pass straight through; it
 * carries no field beyond what the base holds, so code tells this condition apart by its type.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend
{
    [Serializable()]
    public class AssemblyRevisionLockedForProductionException : xTendExceptionBase
    {
        public AssemblyRevisionLockedForProductionException() : base()
        { }

        public AssemblyRevisionLockedForProductionException(string message) : base(message)
        { }

        public AssemblyRevisionLockedForProductionException(SerializationInfo info, StreamingContext context) : base(info, context)
        { }

    }
}
