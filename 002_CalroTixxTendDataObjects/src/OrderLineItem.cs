using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Line item in a work order.  Links a part and a quantity within the
    /// work order.
    /// </summary>
    [DataContract()]
    public class OrderLineItem
    {
        /// <summary>
        /// Guid for the work order line item
        /// </summary>
        [DataMember]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Part number associated with work order items.
        /// </summary>
        [DataMember]
        public String PartNumber { get; set; }

        /// <summary>
        /// Part revision associated with the line item.
        /// </summary>
        [DataMember]
        public String PartRevision { get; set; }

        /// <summary>
        /// Guid of the part identifier associated with the work order line item.
        /// </summary>
        [DataMember]
        public Guid PartId { get; set; }

        /// <summary>
        /// A specific quantity added to this work order.
        /// </summary>
        [DataMember]
        public double OrderedQuantity { get; set; }

        /// <summary>
        /// Comments associated with the part order
        /// </summary>
        [DataMember]
        public String Comments { get; set; }
    }
}
