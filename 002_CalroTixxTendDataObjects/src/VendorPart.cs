/*
 * Part that adds its Vendor to the shared PartBase members.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class VendorPart : PartBase
    {
        [DataMember]
        public Vendor Vendor { get; set; }
    }
}
