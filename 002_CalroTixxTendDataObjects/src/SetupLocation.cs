/*
 * A named place for setup material, identified by a UID and optionally tied to a workstation
 * through the nullable WorkstationId.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class SetupLocation
    {
        [DataMember]
        public string UID { get; set; }

        [DataMember]
        public Guid? WorkstationId { get; set; }

        [DataMember]
        public string LocationName { get; set; }
    }
}
