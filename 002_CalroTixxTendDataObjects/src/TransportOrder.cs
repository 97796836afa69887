namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// This class defines a Transport Order.
    /// </summary>
    [DataContract()]
    public class TransportOrder
	{
        /// <summary>
        /// Gets the Transport Order unique identifier.
        /// </summary>
        /// <value>
        /// The Transport Order's unique identifier.
        /// </value>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets the Transport Order reservation unique identifier.
        /// </summary>
        /// <value>
        /// The reservation id.
        /// </value>
        [DataMember()]
        public Guid ReservationId { get; internal set; }

        /// <summary>
        /// Gets the transport order number.
        /// </summary>
        [DataMember()]
        public string OrderNumber { get; internal set; }

        /// <summary>
        /// Gets description of transport/
        /// </summary>
        [DataMember()]
        public string Description { get; internal set; }

        /// <summary>
        /// Gets or sets the KitGroup.
        /// </summary>
        /// <value>
        /// The KitGroup.
        /// </value>
        [DataMember()]
        public string KitGroup { get; internal set; }

        /// <summary>
        /// Gets the source work center.
        /// </summary>
        [DataMember()]
        public string SourceResource { get; internal set; }

        /// <summary>
        /// Gets the destination work center or stock resource.
        /// </summary>
        [DataMember()]
        public string DestinationResource { get; internal set; }

        /// <summary>
        /// Gets or sets the TransportOrderType.
        /// </summary>
        /// <value>
        /// The TransportOrderType.
        /// </value>
        [DataMember()]
        public TransportOrderType OrderType { get; internal set; }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>
        /// The Status.
        /// </value>
        [DataMember()]
        public TransportOrderStatus Status { get; internal set; }


        [DataMember()]
        public TransportOrderPriority Priority { get; internal set; }

        [DataMember(Name="Items")]
        internal List<TransportOrderItem> ItemsList = new List<TransportOrderItem>();
        public IEnumerable<TransportOrderItem> Items
        {
            get { return ItemsList; }
        }
	}

    [DataContract()]
    public class TransportOrderItem
    {
        /// <summary>
        /// Gets the resource unique identifier.
        /// </summary>
        /// <value>
        /// The resource's unique identifier.
        /// </value>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets the picking list ids.
        /// </summary>
        /// <value>
        /// The picking list ids.
        /// </value>
        [DataMember(Name="PickingListItemIds")]
        internal List<Guid> PickingListItemIdList = new List<Guid>();
        public IEnumerable<Guid> PickingListItemIDs
        {
            get { return PickingListItemIdList; }
        }

        /// <summary>
        /// Gets or sets the UID.
        /// </summary>
        /// <value>
        /// The UID.
        /// </value>
        [DataMember()]
        public string UID { get; internal set; }

        /// <summary>
        /// Gets or sets the PartNumber.
        /// </summary>
        /// <value>
        /// The PartNumber.
        /// </value>
        [DataMember()]
        public string PartNumber { get; internal set; }

        /// <summary>
        /// Gets or sets the PartId.
        /// </summary>
        /// <value>
        /// The PartId.
        /// </value>
        [DataMember()]
        public Guid PartId { get; internal set; }

        /// <summary>
        /// Gets or sets the ReservationType.
        /// </summary>
        /// <value>
        /// The ReservationType.
        /// </value>
        [DataMember()]
        public ReservationType ReservationType { get; internal set; }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>
        /// The Status.
        /// </value>
        [DataMember()]
        public TransportOrderItemStatus Status { get; internal set; }

        /// <summary>
        /// Gets or sets the Sequence.
        /// </summary>
        /// <value>
        /// The Sequence.
        /// </value>
        [DataMember()]
        public int Sequence { get; internal set; }

        /// <summary>
        /// Gets or sets the ItemQuantity.
        /// </summary>
        /// <value>
        /// The ItemQuantity.
        /// </value>
        [DataMember()]
        public double ItemQuantity { get; internal set; }

        /// <summary>
        /// Gets or sets the RequiredQuantity.
        /// </summary>
        /// <value>
        /// The RequiredQuantity.
        /// </value>
        [DataMember()]
        public double RequiredQuantity { get; internal set; }

        /// <summary>
        /// Gets or sets the ReservedQuantity.
        /// </summary>
        /// <value>
        /// The ReservedQuantity.
        /// </value>
        [DataMember()]
        public double ReservedQuantity { get; internal set; }
    }
}
