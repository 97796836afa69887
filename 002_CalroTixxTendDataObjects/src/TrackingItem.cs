using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains a representation of a data item identifier.
    /// 
    /// The unique id is not neccesarily globally unqiue, but is unique in the database
    /// and is used for tracking purposes.
    /// </summary>
    [DataContract()]
    public class TrackingItem
    {
        /// <summary>
        /// The server database generated internal Id for the item.
        /// </summary>
        [DataMember]
        public Guid ItemId { get; set; }
        /// <summary>
        /// A unique (in the database) identifier for the item.
        /// </summary>
        [DataMember]
        public String ItemUID { get; set; }
    }
}
