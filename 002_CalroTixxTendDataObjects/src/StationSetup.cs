/*
 * Setup state of one workstation: its Guid and a list of StationSetupItem entries. Callers can
 * change the list's contents, but only this assembly or the serializer can swap the list out.
 */
using System;
using System.Collections.Generic;

namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class StationSetup
    {
        [DataMember]
        public Guid WorkstationId { get; internal set; }

        List<StationSetupItem> itemsList = new List<StationSetupItem>();

        [DataMember]
        public List<StationSetupItem> Items 
        {                
            get { return this.itemsList; }
            internal set { this.itemsList = value; }
        }
    }
}
