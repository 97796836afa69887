/*
 * Serializable outcome of a BOM operation: a result code plus the issues it raised.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BOMOperationResults
    {
        [DataMember]
        public BOMOperationResultCode ResultCode { get; set; }

        [DataMember(Name = "BOMIssues")]
        internal List<BOMIssue> BOMIssuesList
        {
            get { return bomIssuesList; }
            set { bomIssuesList = value; }
        }

        public IEnumerable<BOMIssue> BOMIssues
        {
            // Exposes the backing list itself, not a copy; the internal property is what
            // serialization reads and writes as BOMIssues.
            get { return BOMIssuesList; }
        }

        List<BOMIssue> bomIssuesList = new List<BOMIssue>();
    }
}
