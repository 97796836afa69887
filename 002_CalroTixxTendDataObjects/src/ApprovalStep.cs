/*
 * Serializable approval step naming a user group, its status and the actions recorded under it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ApprovalStep 
    {
        [DataMember]
        public String UserGroupName { get; set; }

        [DataMember]
        public ApprovalStatus ApprovalStatus { get; set; }

        [DataMember(Name = "ApprovalActions")]
        internal List<ApprovalAction> ApprovalActionsList = new List<ApprovalAction>();

        public IEnumerable<ApprovalAction> ApprovalActions
        {
            // Returns a fresh copy on every read, so callers cannot change ApprovalActionsList
            // through it.
            get { return ApprovalActionsList.ToList(); }
        }
    }
}
