using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Represents a request to sort search results by a given field,
    /// with a given sort direction.
    /// </summary>
    [DataContract]
    public class TransportOrderSortDirective
    {
        /// <summary>
        /// Defines the field name by which to sort.
        /// </summary>
        [DataMember]
        public TransportOrderSortFieldNames FieldNames { get; set; }

        /// <summary>
        /// Defines the direction in which to sort.
        /// </summary>
        [DataMember]
        public SortMode SortMode { get; set; }
    }
}
