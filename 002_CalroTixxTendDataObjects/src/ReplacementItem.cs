namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class ReplacementItem.
    /// </summary>
    [DataContract()]
    public class ReplacementItem
	{
        /// <summary>
        /// Gets or sets the ItemId.
        /// </summary>
        /// <value>
        /// The Item Id.
        /// </value>
        [DataMember()]
        public Guid ItemId { get; internal set; }

        /// <summary>
        /// Gets or sets the ItemUID.
        /// </summary>
        /// <value>
        /// The Item UID.
        /// </value>
        [DataMember()]
        public string ItemUID { get; internal set; }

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
        /// The Part.
        /// </value>
        [DataMember()]
        public Guid PartId { get; internal set; }

        /// <summary>
        /// Gets or sets the ReplacementType.
        /// </summary>
        /// <value>
        /// The ReplacementType.
        /// </value>
        [DataMember()]
        public ReplacementPartType ReplacementType { get; internal set; }

        /// <summary>
        /// Gets or sets the ItemQuantity.
        /// </summary>
        /// <value>
        /// The ItemQuantity.
        /// </value>
        [DataMember()]
        public double ItemQuantity { get; internal set; }
	}
}
