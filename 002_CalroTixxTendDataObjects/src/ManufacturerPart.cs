/*
 * Part that adds its Manufacturer to the shared PartBase members.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ManufacturerPart : PartBase
    {
        [DataMember]
        public Manufacturer Manufacturer { get; set; }
    }
}
