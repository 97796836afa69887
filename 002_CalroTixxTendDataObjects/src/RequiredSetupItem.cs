/*
 * One part a setup requires: the item type and part identifiers, part number, revision and
 * description, a quantity, a reference list string, and the SetupLocation entries where it
 * belongs.
 */
using System;
using System.Collections.Generic;

namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class RequiredSetupItem
    {
        [DataMember]
        public Guid ItemTypeId { get; set; }

        [DataMember]
        public Guid PartId { get; set; }

        [DataMember]
        public string PartNumber { get; set; }

        [DataMember]
        public string PartRevision { get; set; }

        [DataMember]
        public string PartDescription { get; set; }

        /// <summary>
        /// Locations returns this list directly, so callers can change its contents; replacing it
        /// is limited to this assembly.
        /// </summary>
        List<SetupLocation> locations = new List<SetupLocation>();

        [DataMember]
        public List<SetupLocation> Locations { 
            get { return this.locations; }
            internal set { this.locations = value; }
        }

        [DataMember]
        public double Quantity { get; set; }

        [DataMember]
        public string ReferenceList { get; set; }

    }
}
