/*
 * Serializable approval record with an id, a related name, a type, a status and its approval
 * steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ApprovalItem
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public String RelatedName { get; set; }

        [DataMember]
        public ApprovalItemType ApprovalItemType { get; set; }

        [DataMember]
        public ApprovalStatus ApprovalStatus { get; set; }

        [DataMember(Name = "ApprovalSteps")]
        internal List<ApprovalStep> ApprovalStepList = new List<ApprovalStep>();

        public IEnumerable<ApprovalStep> ApprovalSteps
        {
            // Each call builds a new list, so edits to the result never reach ApprovalStepList;
            // the step objects themselves are shared.
            get { return ApprovalStepList.ToList(); }
        }
    }
}
