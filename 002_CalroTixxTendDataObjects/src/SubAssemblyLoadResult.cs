using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Provides the result of a subassemly load operation.
    /// </summary>
    [DataContract()]
    public class SubAssemblyLoadResult
    {
        /// <summary>
        /// Indicates the actual end result of the transaction...success or failure
        /// </summary>
        [DataMember]
        public TrackingResultType ResultType { get; internal set; }

        /// <summary>
        /// Indicates the components that resulted in the return type
        /// </summary>
        [DataMember]
        public SubAssemblyLoadResultDetail ResultDetails { get; internal set; }

        /// <summary>
        /// Error Message information
        /// </summary>
        [DataMember]
        public String Message { get; internal set; }

        /// <summary>
        /// Result information indicating what verifications that were requested that failed.
        /// </summary>
        [DataMember]
        public SubAssemblyLoadVerifications FailedVerifications { get; internal set; }
    }
}
