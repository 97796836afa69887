namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The class defines received material information.
    /// </summary>
    [DataContract()]
    public class ReceivedMaterial
    {
        /// <summary>
        /// Gets or sets the ReceivingNumber.
        /// </summary>
        /// <value>
        /// ReceivingNumber.
        /// </value>
        [DataMember()]
        public string ReceivingNumber { get; set; }

        /// <summary>
        /// Gets or sets the InternalPartNumber.
        /// </summary>
        /// <value>
        /// InternalPartNumber.
        /// </value>
        [DataMember()]
        public string InternalPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the InternalPartRevision.
        /// </summary>
        /// <value>
        /// InternalPartRevision.
        /// </value>
        [DataMember()]
        public string InternalPartRevision { get; set; }

        /// <summary>
        /// Gets or sets the Quantity.
        /// </summary>
        /// <value>
        /// Quantity.
        /// </value>
        [DataMember()]
        public int QuantityReceived { get; set; }

        /// <summary>
        /// Gets or sets the MaterialPurchaseOrderNumber.
        /// </summary>
        /// <value>
        /// MaterialPurchaseOrderNumber.
        /// </value>
        [DataMember()]
        public string MaterialPurchaseOrderNumber { get; set; }

        /// <summary>
        /// Gets or sets the MaterialPurchaseOrderLineItem.
        /// </summary>
        /// <value>
        /// MaterialPurchaseOrderLineItem.
        /// </value>
        [DataMember()]
        public string MaterialPurchaseOrderLineItem { get; set; }

        /// <summary>
        /// Gets or sets the Vendor.
        /// </summary>
        /// <value>
        /// Vendor.
        /// </value>
        [DataMember()]
        public string Vendor { get; set; }
	}
}
