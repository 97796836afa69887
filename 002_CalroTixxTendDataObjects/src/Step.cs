/*
 * A process step extending StepBase. It adds its type, frequency and frequency value, and flags
 * for any-order execution, credentials, product scan and automation. It also sets the
 * acknowledgement and activity approval modes to apply and holds its list of Activity entries.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Step : StepBase
    {
        [DataMember]
        public ProcessStepType StepType { get; set; }

        [DataMember]
        public Frequency Frequency { get; set; }
        [DataMember]
        public string FrequencyValue { get; set; }

        [DataMember]
        public bool IsAnyOrder { get; set; }
        [DataMember]
        public bool RequiresCredentials { get; set; }
        [DataMember]
        public bool RequiresProductScan { get; set; }
        [DataMember]
        public bool IsAutomated { get; set; }

        [DataMember]
        public ApplyAcknowledgementType ApplyAcknowledgementType { get; set; }
        [DataMember]
        public ApplyActivityApprovalType ApplyActivityApprovalType { get; set; }

        #region Activities

        /// <summary>
        /// Internal property the serializer uses under the name Activities. It wraps the private
        /// activities field, and the public Activities enumeration reads through it without
        /// copying.
        /// </summary>
        [DataMember(Name = "Activities")]
        internal List<Activity> ActivityList
        {
            get { return this.activities; }
            set { this.activities = value; }
        }

        private List<Activity> activities = new List<Activity>();

        public IEnumerable<Activity> Activities
        {
            get { return this.ActivityList; }
        }

        #endregion
    }
}
