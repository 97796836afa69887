namespace CalroTix.xTend.DataObjects
{
	using System.Runtime.Serialization;

	/// <summary>
    /// Defines the sort order for the Items collection.
    /// </summary>
    [DataContract()]
    public class ItemSortDirective
	{
        /// <summary>
        /// Gets or sets the name of the sort field.
        /// </summary>
        /// <value>
        /// The name of the sort field.
        /// </value>
        [DataMember()]
        public ItemSortFieldNames FieldName { get; set; }

        /// <summary>
        /// Gets or sets the SortMode.
        /// </summary>
        /// <value>
        /// The SortMode.
        /// </value>
        [DataMember()]
        public SortMode SortMode { get; set; }
	}
}
