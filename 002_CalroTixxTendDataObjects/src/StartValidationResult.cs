using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains information about the result of the Start Validation
    /// </summary>
    [DataContract()]
    public class StartValidationResult
    {
        /// <summary>
        /// Error Status information on the whether the item is OK to start.
        /// </summary>
        [DataMember]
        public String Message { get; set; }

        /// <summary>
        /// Indicates the reason for the start validation error
        /// </summary>
        [DataMember]
        public StartValidationResultCode ResultCode { get; set; }

        /// <summary>
        /// This value indicates the operation that should be used when the next signal is recieved (if the validation is in progress)
        /// </summary>        
        [DataMember]
        public String ExpectedOperationName { get; set; }


        /// <summary>
        /// The Id of the expected operation.
        /// </summary>
        [DataMember]
        public String ExpectedOperationId { get; set; }

        /// <summary>
        /// Identifier of the condition associated with the validation.
        /// </summary>
        [DataMember]
        public Guid ConditionId { get; internal set; }
    }
}
