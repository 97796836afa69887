namespace CalroTix.xTend.DataObjects
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The input data for searching the Items collection.
    /// </summary>
    [DataContract()]
    public class ItemSearchCriteria
    {
        [DataMember()]
        public ItemSearchFieldNames SearchFieldName { get; set; }

        [DataMember()]
        public object SearchValue { get; set; }
    }
}
