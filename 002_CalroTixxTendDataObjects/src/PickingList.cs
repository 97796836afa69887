namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class a Picking List.
    /// </summary>
    [DataContract()]
    public class PickingList
    {
        /// <summary>
        /// Gets or sets the List's unique identifier.
        /// </summary>
        /// <value>
        /// The list's unique identifier.
        /// </value>
        [DataMember()]
        public Guid Id { get; internal set; }

        [DataMember(Name="Items")]
        internal List<PickingListItem> ItemsList = new List<PickingListItem>();
        /// <summary>
        /// Gets the picking list items.
        /// </summary>
        /// <value>
        /// The picking list items.
        /// </value>
        public List<PickingListItem> Items
        {
            get { return ItemsList; }
        }
	}
}
