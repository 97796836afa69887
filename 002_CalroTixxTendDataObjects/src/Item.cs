namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class HistoricalRelationship.
    /// </summary>
    [DataContract()]
    public class HistoricalRelationship
    {
        /// <summary>
        /// Gets or sets the child.
        /// </summary>
        /// <value>
        /// The child.
        /// </value>
        [DataMember()]
        public Item RelatedItem { get; set; }

        /// <summary>
        /// Gets or sets the RelationshipType.
        /// </summary>
        /// <value>
        /// The RelationshipType.
        /// </value>
        [DataMember()]
        public RelationshipType RelationshipType { get; set; }

        /// <summary>
        /// Gets or sets the install time.
        /// </summary>
        /// <value>
        /// The install time.
        /// </value>
        [DataMember()]
        public DateTime InstallTime { get; set; }

        /// <summary>
        /// Gets or sets the install and uninstall datetime.
        /// </summary>
        [DataMember()]
        public DateTime? UninstallTime { get; set; }
    }

    /// <summary>
    /// Class Item.
    /// </summary>
    [DataContract()]
    public class Item
    {
        /// <summary>
        /// Gets or sets the item unique identifier.
        /// </summary>
        /// <value>
        /// The item unique identifier.
        /// </value>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets or sets UID.
        /// </summary>
        /// <value>
        /// The UID.
        /// </value>
        [DataMember()]
        public string UID { get; set; }

        /// <summary>
        /// Gets or sets the children.
        /// </summary>
        /// <value>
        /// The children.
        /// </value>
        [DataMember(Name="Children")]
        internal List<Item> ChildrenList = new List<Item>();
        public IEnumerable<Item> Children
        {
            get { return ChildrenList; }
        }

        /// <summary>
        /// Gets or sets the PartNumber.
        /// </summary>
        /// <value>
        /// The PartNumber.
        /// </value>
        [DataMember()]
        public string PartNumber { get; set; }

        /// <summary>
        /// Gets or sets the PartRevision.
        /// </summary>
        /// <value>
        /// The PartRevision.
        /// </value>
        [DataMember()]
        public string PartRevision { get; set; }

        /// <summary>
        /// Gets or sets the PartID.
        /// </summary>
        /// <value>
        /// The PartID.
        /// </value>
        [DataMember()]
        public Guid? PartID { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer.
        /// </summary>
        /// <value>
        /// The manufacturer.
        /// </value>
        [DataMember()]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Gets or sets the manufacturer part number.
        /// </summary>
        /// <value>
        /// The manufacturer part number.
        /// </value>
        [DataMember()]
        public string ManufacturerPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the vendor.
        /// </summary>
        /// <value>
        /// The vendor.
        /// </value>
        [DataMember()]
        public string Vendor { get; set; }

        /// <summary>
        /// Gets or sets the vendor part number.
        /// </summary>
        /// <value>
        /// The vendor part number.
        /// </value>
        [DataMember()]
        public string VendorPartNumber { get; set; }

        /// <summary>
        /// Gets or sets the Classification.
        /// </summary>
        /// <value>
        /// The Classification.
        /// </value>
        [DataMember()]
        public ItemClassification Classification { get; set; }

        /// <summary>
        /// Gets or sets the Status.
        /// </summary>
        /// <value>
        /// The Status.
        /// </value>
        [DataMember()]
        public ItemStatus Status { get; internal set; }

        /// <summary>
        /// Gets or sets the history status.
        /// </summary>
        [DataMember()]
        public CompletedStatus CompletedStatus { get; internal set; }

        /// <summary>
        /// Gets or sets the LotNumber.
        /// </summary>
        /// <value>
        /// The LotNumber.
        /// </value>
        [DataMember()]
        public string LotNumber { get; set; }

        /// <summary>
        /// Gets or sets the Quantity.
        /// </summary>
        /// <value>
        /// The Quantity.
        /// </value>
        [DataMember()]
        public double Quantity { get; set; }

        /// <summary>
        /// Gets or sets the initial quantity.
        /// </summary>
        [DataMember()]
        public int InitialQuantity { get; set; }

        /// <summary>
        /// Gets or sets the state that determine if it's rohs part.
        /// </summary>
        [DataMember()]
        public bool IsRoHS { get; set; }

        /// <summary>
        /// Gets or sets the state that determine if it's spliced PCB.
        /// </summary>
        [DataMember()]
        public bool IsSpliced { get; internal set; }

        /// <summary>
        /// Gets or sets the state that determine if it's panelized PCB.
        /// </summary>
        [DataMember()]
        public bool IsPanel { get; internal set; }

        /// <summary>
        /// Gets or sets the state that determine if it's housing.
        /// </summary>
        [DataMember()]
        public bool IsHousing { get; set; }

        /// <summary>
        /// Gets or sets the state that determine if it's reserved.
        /// </summary>
        [DataMember()]
        public bool IsReserved { get; internal set; }

        /// <summary>
        /// Gets or sets the usage.
        /// </summary>
        [DataMember()]
        public double Usage { get; set; }

        /// <summary>
        /// Gets or sets the inter-service usage.
        /// </summary>
        [DataMember()]
        public double InterServiceUsage { get; set; }

        /// <summary>
        /// Gets or sets the expiration data for this item.
        /// </summary>
        [DataMember()]
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the circuit location id.
        /// </summary>
        [DataMember()]
        public Guid? CircuitLocationId { get; set; }

        /// <summary>
        /// Gets or sets the LastTransactionStatusEnum.
        /// </summary>
        /// <value>
        /// The LastTransactionStatusEnum.
        /// </value>
        [DataMember()]
        public TransactionStatus LastTransactionStatusEnum { get; internal set; }

        /// <summary>
        /// Gets or sets the LastTransactionStatus.
        /// </summary>
        /// <value>
        /// The LastTransactionStatus.
        /// </value>
        [DataMember()]
        public string LastTransactionStatus { get; internal set; }

        /// <summary>
        /// Gets or sets the operator that processed the last transaction.
        /// </summary>
        [DataMember()]
        public string Operator { get; set; }

        /// <summary>
        /// Gets or sets the last modified time.
        /// </summary>
        [DataMember()]
        public DateTime LastModifiedTime { get; internal set; }

        /// <summary>
        /// Gets or sets the FIFO time stamp.
        /// </summary>
        [DataMember()]
        public DateTime? FIFOTimeStamp { get; set; }

        /// <summary>
        /// Gets or sets the LED Binning for the item.
        /// </summary>
        [DataMember()]
        public string LEDBIN { get; set; }

        /// <summary>
        /// Gets or sets the StockName.
        /// </summary>
        [DataMember()]
        public string StockName { get; internal set; }

        /// <summary>
        /// Gets or sets the StockLocation.
        /// </summary>
        [DataMember()]
        public string StockLocation { get; internal set; }

        /// <summary>
        /// Gets or sets the stocked date time.
        /// </summary>
        [DataMember()]
        public DateTime? StockedDate { get; internal set; }

        /// <summary>
        /// Gets or sets the stocked out date time.
        /// </summary>
        [DataMember()]
        public DateTime? StockedOutDate { get; internal set; }

        /// <summary>
        /// Gets or sets the MSD manufacture date.
        /// </summary>
        [DataMember()]
        public DateTime? ManufactureDate { get; set; }

        /// <summary>
        /// Gets or sets the MSD DateCode for the item.
        /// </summary>
        [DataMember()]
        public string DateCode { get; set; }

        /// <summary>
        /// Checks if item is solder paste.
        /// </summary>
        public bool IsSolderPasteItem { get; internal set; }

        /// <summary>
        /// Checks if item is not solder paste.
        /// </summary>
        public bool IsMSDItem { get; internal set; }

        /// <summary>
        /// Gets or sets the MSD open time.
        /// </summary>
        [DataMember()]
        public DateTime? MSDOpenTime { get; internal set; }

        /// <summary>
        /// Gets or sets the MSD open counter.
        /// </summary>
        [DataMember()]
        public int MSDOpenCounter { get; internal set; }

        /// <summary>
        /// Gets or sets the MSD expired date.
        /// </summary>
        [DataMember()]
        public DateTime? MSDExpiredDate { get; internal set; }

        /// <summary>
        /// Gets or sets the baking count.
        /// </summary>
        [DataMember()]
        public int BakingCount { get; internal set; }

        /// <summary>
        /// Gets or sets the cooling count.
        /// </summary>
        [DataMember()]
        public int CoolingCount { get; internal set; }

        /// <summary>
        /// Gets or sets the UnloadAfterDate.
        /// </summary>
        [DataMember()]
        public DateTime? UnloadAfterDate { get; set; }

        /// <summary>
        /// Gets or sets the ActiveBatchId.
        /// </summary>
        [DataMember()]
        public Guid? ActiveBatchId { get; internal set; }

        /// <summary>
        /// Gets or sets the ActiveBatch.
        /// </summary>
        [DataMember()]
        public string ActiveBatch { get; internal set; }
    }
}
