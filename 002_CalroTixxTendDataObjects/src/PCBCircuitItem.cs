/*
 * Item subtype that adds an integer CircuitOrder to each circuit.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PCBCircuitItem : Item
    {
        [DataMember]
        public int CircuitOrder { get; set; }
    }
}
