/*
 * Serializable BOM record holding an id and its line items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BOM
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember(Name = "LineItems")]
        internal List<BOMLineItem> lineItems = new List<BOMLineItem>();

        public List<BOMLineItem> LineItems
        {
            get
            {
                // Returns the live list, not a copy, so callers may add or remove line items
                // directly; only this assembly can replace the list.
                return lineItems;
            }
            internal set
            {
                lineItems = value;
            }
        }
    }
}
