/*
 * Defines a packing list: its identity, the step and operation it belongs to, its name,
 * description, box type and label template, and the PackingListItem entries to pack. The three
 * identifiers are nullable and can be set only inside this assembly or by the serializer.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PackingList
    {
        [DataMember]
        public Guid? Id { get; internal set; }
        [DataMember]
        public Guid? StepId { get; internal set; }
        [DataMember]
        public Guid? OperationId { get; internal set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string BoxTypeName { get; set; }

        [DataMember]
        public string LabelTemplate { get; set; }

        #region Items

        /// <summary>
        /// Serializer-facing accessor for the items. The public Items property reads through it, so
        /// both see the same list.
        /// </summary>
        [DataMember(Name = "Items")]
        internal List<PackingListItem> ItemsList
        {
            get { return this.items; }
            set { this.items = value; }
        }

        private List<PackingListItem> items = new List<PackingListItem>();

        public IEnumerable<PackingListItem> Items 
        { 
            get { return this.ItemsList; }
        }

        #endregion
    }
}
