/*
 * One line of a packing list. It gives a part number and description, the accepted revisions with
 * a RevisionMode, and a quantity. It also sets how the item is verified and route-validated, plus
 * two flags for checking open defects and failed status.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class PackingListItem
    {
        [DataMember]
        public Guid Id { get; internal set; }
        
        [DataMember]
        public string PartNumber { get; set; }
        [DataMember]
        public string PartDescription { get; set; }

        #region PartRevisions

        /// <summary>
        /// Internal property the serializer uses under the name PartRevisions. It wraps the private
        /// partRevisions field, and the public PartRevisions enumeration reads through it.
        /// </summary>
        [DataMember(Name = "PartRevisions")]
        internal List<string> PartRevisionList
        {
            get { return this.partRevisions; }
            set { this.partRevisions = value; }
        }

        private List<string> partRevisions = new List<string>();

        public IEnumerable<string> PartRevisions
        {
            get { return this.PartRevisionList; }
        }

        #endregion

        [DataMember]
        public RevisionMode RevisionMode { get; set; }

        [DataMember]
        public double Quantity { get; set; }

        [DataMember]
        public PackingItemVerificationMode VerificationMode { get; set; }
        [DataMember]
        public PackingItemValidationMode RouteValidationMode { get; set; }
       
        [DataMember]
        public bool CheckNoOpenDefects { get; set; }
        [DataMember]
        public bool CheckNoFailedStatus { get; set; }
    }
}
