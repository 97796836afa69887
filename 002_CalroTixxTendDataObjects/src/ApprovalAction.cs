/*
 * Records one sign-off on an approval: who signed and when, their comments, and the ApprovalStatus
 * that resulted, each carried as a data contract member.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ApprovalAction
    {
        [DataMember]
        public string SignoffUser { get; set; }

        [DataMember]
        public DateTime SignoffTime { get; set; }

        [DataMember]
        public string Comments { get; set; }
        
        [DataMember]
        public ApprovalStatus ApprovalStatus { get; set; }
    }
}
