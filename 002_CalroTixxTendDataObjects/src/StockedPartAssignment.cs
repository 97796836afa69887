/*
 * Serializable assignment of a part, identified by Guid id, number and revision, to a stock
 * location, with minimum and maximum quantities and an AutoReplensish flag.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Runtime.Serialization;

    [DataContract()]
    public class StockedPartAssignment
    {
        [DataMember()]
        public Guid PartId { get; set; }

        [DataMember()]
        public string PartNumber { get; set; }

        [DataMember()]
        public string PartRevision { get; set; }

        [DataMember()]
        public double MinimumQuantity { get; set; }

        [DataMember()]
        public double MaximumQuantity { get; set; }

        [DataMember()]
        public bool AutoReplensish { get; set; }
	}
}
