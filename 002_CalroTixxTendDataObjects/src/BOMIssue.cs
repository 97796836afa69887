/*
 * Serializable report of one BOM problem: its type, severity, message, details and the line items
 * it concerns.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BOMIssue
    {
        /// <summary>
        /// Internal property that carries the list on the wire as RelevantLineItems.
        /// </summary>
        [DataMember(Name = "RelevantLineItems")]
        internal List<BOMLineItem> RelevantLineItemsList
        {
            get { return relevantLineItems; }
            set { relevantLineItems = value; }
        }

        public IEnumerable<BOMLineItem> RelevantLineItems
        {
            // Hands out the same backing list, not a copy, so items added through
            // RelevantLineItemsList show up here.
            get { return RelevantLineItemsList; }
        }
        
        [DataMember]
        public BOMIssueType IssueType { get; set; }

        [DataMember]
        public BOMIssueSeverity IssueSeverity { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }

        [DataMember]
        public string ErrorDetails { get; set; }

        private List<BOMLineItem> relevantLineItems = new List<BOMLineItem>();
    }
}
