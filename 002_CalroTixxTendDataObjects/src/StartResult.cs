using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Result information about the attempt to start (or load) a tracked data item.
    /// 
    /// see also <see cref="xTend.DataObjects.TrackedDataItem">TrackedDataItem</see>
    /// </summary>
    [DataContract()]
    public class StartResult
    {
        /// <summary>
        /// Transaction Id of the transaction that was created.
        /// </summary>
        [DataMember]
        public Nullable<Guid> TransactionId { get; internal set; }

        /// <summary>
        /// List of data item identifier information for the items that were started by this transaction.
        /// </summary>
        [DataMember(Name = "StartedItems")]
        internal List<TrackingItem> TrackingItemsList
        {
            get { return trackingItems; }
            set { trackingItems = value; }
        }

        /// <summary>
        /// list of started tracked items
        /// </summary>
        public IEnumerable<TrackingItem> TrackingItems
        {
            get { return TrackingItemsList; }
        }

        /// <summary>
        /// Result type of the start.
        /// </summary>
        [DataMember]
        public TrackingResultType ResultType { get; set; }

        [DataMember]
        public StartResultCode ResultCode { get; internal set; }

        /// <summary>
        /// Indicates if the transaction id returned is a preexisting transaction.
        /// </summary>
        [DataMember]
        public bool IsExistingTransaction { get; internal set; }

        /// <summary>
        /// Indicates whether the batch was rejected.
        /// </summary>
        [DataMember]
        public bool IsRejectedBatch { get; set; }

        #region Member Variables

        /// <summary>
        /// List that the datacontract serializer uses internally to track data items
        /// </summary>
        private List<TrackingItem> trackingItems = new List<TrackingItem>();

        #endregion // Member Variables
    }
}
