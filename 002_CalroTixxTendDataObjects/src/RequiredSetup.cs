/*
 * Named setup requirement that lists the RequiredSetupItem entries a setup needs. Name and
 * Description have internal setters. Items hands out its list for changes, but only this assembly
 * or the serializer can replace it.
 */
using System.Collections.Generic;

namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    [DataContract]
    public class RequiredSetup
    {
        #region RequiredSetupItem
        List<RequiredSetupItem> itemsList = new List<RequiredSetupItem>();

        [DataMember]
        public List<RequiredSetupItem> Items 
        {
            get { return this.itemsList; }
            internal set { this.itemsList = value; }
        }
        
        #endregion

        [DataMember]
        public string Name {
            get; internal set;
        }

        [DataMember]
        public string Description {
            get; internal set;
        }
    }
}
