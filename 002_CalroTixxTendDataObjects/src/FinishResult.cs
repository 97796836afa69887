/*
 * Outcome of a finish request: a result type, a result code and a condition Guid, each settable
 * only inside this assembly or by the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class FinishResult
    {
        [DataMember]
        public TrackingResultType ResultType { get; internal set; }

        [DataMember]
        public FinishResultCode ResultCode { get; internal set; }

        [DataMember]
        public Guid ConditionId { get; internal set; }
    }
}
