namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class a Picking List Item.
    /// </summary>
    [DataContract()]
    public class PickingListItem
    {
        /// <summary>
        /// Gets or sets the Item's unique identifier.
        /// </summary>
        /// <value>
        /// The item's unique identifier.
        /// </value>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets KitGroup.
        /// </summary>
        /// <value>
        /// KitGroup.
        /// </value>
        [DataMember()]
        public string KitGroup { get; set; }

        /// <summary>
        /// Gets or sets the PartNumber.
        /// </summary>
        /// <value>
        /// PartNumber.
        /// </value>
        [DataMember()]
        public string PartNumber { get; set; }

        /// <summary>
        /// Gets or sets the PartRevision.
        /// </summary>
        /// <value>
        /// PartRevision.
        /// </value>
        [DataMember()]
        public string PartRevision { get; set; }

        /// <summary>
        /// Gets or sets the Quantity.
        /// </summary>
        /// <value>
        /// Quantity.
        /// </value>
        [DataMember()]
        public double Quantity { get; set; }
	}
}
