/*
 * Serializable placement of one circuit within a panel: ids, root flag, order, integer indexes,
 * position, rotation and flip flags.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PCBCircuit
    {
        [DataMember]
        public Guid Id { get; internal set; }

        /// <summary>
        /// CircuitId is kept apart from Id, and both can be set only inside this assembly.
        /// </summary>
        [DataMember]
        public Guid CircuitId { get; internal set; }        

        [DataMember]
        public Boolean IsRoot { get; set; }

        [DataMember]
        public Int32 CircuitOrder { get; set; }

        /// <summary>
        /// Integer indexes alongside the double X, Y and Rotation below; no units or ranges are
        /// checked here.
        /// </summary>
        [DataMember]
        public Int32 XIndex { get; set; }

        [DataMember]
        public Int32 YIndex { get; set; }

        [DataMember]
        public Double X { get; set; }

        [DataMember]
        public Double Y { get; set; }

        [DataMember]
        public Double Rotation { get; set; }

        [DataMember]
        public Boolean IsFlippedX { get; set; }

        [DataMember]
        public Boolean IsFlippedY { get; set; }
    }
}
