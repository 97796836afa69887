/*
 * Links a setup location to the RequiredSetupItem expected there and the Item actually present;
 * each can be set only inside this assembly.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class StationSetupItem
    {
        [DataMember]
        public SetupLocation Location { get; internal set; }

        [DataMember]
        public RequiredSetupItem RequiredItem { get; internal set; }

        [DataMember]
        public Item ActualItem { get; internal set; }
    }
}
