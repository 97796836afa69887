using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains information about an order for a single part.
    /// <para>
    /// The <see cref="ExpectedDate"/> indicates when the part is expected to be completed while the 
    /// <see cref="SubmittedDate"/> indicates when the order was entered.
    /// </para>
    /// </summary>
    [DataContract()]
    public class WorkOrder
    {
        /// <summary>
        /// Unique identifier for a work order
        /// </summary>
        [DataMember]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Name of the work order (must be unique)
        /// </summary>
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Quantity of parts that will be created by the work order.
        /// </summary>
        [DataMember]
        public int Quantity { get; set; }

        /// <summary>
        /// <see cref="xTend.DataObjects.WorkOrderType">WorkOrderType</see> indicating how material is handled for the work order (built or supplied)
        /// </summary>
        [DataMember]
        public WorkOrderType WorkOrderType { get; set; }

        /// <summary>
        /// <see cref="xTend.DataObjects.WorkOrderStatus">Work order status</see> indicating the current disposition of the work order
        /// </summary>
        [DataMember]
        public WorkOrderStatus WorkOrderStatus { get; set; }

        /// <summary>
        /// User provided description of the work order
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// The date the work order was placed.
        /// </summary>
        [DataMember]
        public DateTime? SubmittedDate { get; set; }

        /// <summary>
        /// When the work order is expected to be complete.
        /// </summary>
        [DataMember]
        public DateTime? ExpectedDate { get; set; }

        /// <summary>
        /// Name of the customer for the work order.
        /// </summary>
        [DataMember]
        public String Customer { get; set; }

        /// <summary>
        /// Name of the vendor for work orders that are being supplied by a vendor
        /// </summary>
        [DataMember]
        public String Vendor { get; set; }

        /// <summary>
        /// Internal list that the data contract serializer uses to transmit line items
        /// </summary>
        [DataMember(Name = "LineItmes")]
        internal List<OrderLineItem> LineItemsList
        {
            get { return lineItemsList; }
            set { lineItemsList = value; }
        }

        /// <summary>
        /// List of line items for the part numbers included in the work order
        /// </summary>
        public IEnumerable<OrderLineItem> LineItems
        {
            get { return LineItemsList; }
        }

        [DataMember(Name = "AssociatedBatches")]
        internal List<Batch> AssociatedBatchesList
        {
            get { return associatedBatchesList; }
            set { associatedBatchesList = value; }
        }

        public IEnumerable<Batch> AssociatedBatches
        {
            get { return AssociatedBatchesList; }
        }

        #region Member variables

        /// <summary>
        /// List that the data contract serializer uses internally for the line items
        /// </summary>
        private List<OrderLineItem> lineItemsList = new List<OrderLineItem>();

        /// <summary>
        /// List that the data contract serializer uses internally for the associated batches
        /// </summary>
        private List<Batch> associatedBatchesList = new List<Batch>();

        #endregion
    }
}
