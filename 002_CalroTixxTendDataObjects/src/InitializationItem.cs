/*
 * Pairs an item UID with a quantity, which is a double so that fractional amounts fit.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class InitializationItem
    {
        [DataMember]
        public string UID { get; set; }
        [DataMember]
        public double Quantity { get; set; }
    }
}
