using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract()]
    public class TrackingResult
    {
        /// <summary>
        /// TrackingResultType is the result of the tracking transaction.
        /// </summary>
        [DataMember]
        public TrackingResultType ResultType { get; internal set; }

        /// <summary>
        /// Result information for the start of the item
        /// </summary>
        [DataMember]
        public StartResult StartResult { get; internal set; }

        /// <summary>
        /// Result information for dispositin of the finished item.
        /// </summary>
        [DataMember]
        public FinishResult FinishResult { get; internal set; }
    }
}
