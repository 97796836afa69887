/*
 * Part that adds its owning Customer to the shared PartBase members.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class CustomerPart : PartBase
    {
        [DataMember]
        public Customer Customer { get; set; }
    }
}
