/*
 * Serializable condition with an id, the id of its type and a name, all settable only inside this
 * assembly.
 */
using System;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Condition
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public Guid ConditionTypeId { get; internal set; }

        [DataMember]
        public String Name { get; internal set; }
    }
}
