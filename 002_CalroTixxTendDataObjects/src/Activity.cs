/*
 * Serializable step that adds a ProcessActivityType to the members inherited from StepBase.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Activity : StepBase
    {
        [DataMember]
        public ProcessActivityType ProcessActivityType { get; set; }
    }
}
