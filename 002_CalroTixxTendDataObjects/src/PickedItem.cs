namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class a Picked Item.
    /// </summary>
    [DataContract()]
    public class PickedItem
    {
        /// <summary>
        /// Gets or sets the the source work center making the request.
        /// </summary>
        /// <value>
        /// Source Resource.
        /// </value>
        [DataMember()]
        public string SourceResource { get; internal set; }

        /// <summary>
        /// Gets or sets the destination resource to put the item.
        /// </summary>
        /// <value>
        /// Destination Resource.
        /// </value>
        [DataMember()]
        public string DestinationResource { get; internal set; }

        /// <summary>
        /// Gets or sets pick list kit group.
        /// </summary>
        [DataMember()]
        public string KitGroup { get; internal set; }

        /// <summary>
        /// Gets or sets the item's pick time.
        /// </summary>
        /// <value>
        /// Pick time.
        /// </value>
        [DataMember()]
        public DateTime PickTime { get; internal set; }

        /// <summary>
        /// Gets or sets the item's pick operator.
        /// </summary>
        /// <value>
        /// Pick operator.
        /// </value>
        [DataMember()]
        public string PickOperator { get; internal set; }

        /// <summary>
        /// Gets or sets the Item id.
        /// </summary>
        /// <value>
        /// Item id.
        /// </value>
        [DataMember()]
        public Guid ItemId { get; internal set; }
	}
}
