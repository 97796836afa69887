/*
 * Describes one operation in a process. It records how units are tracked and located, its ERP
 * identity, and whether it accepts several units or serial ranges. It also holds counts of
 * assembly, component, polarized, non-polarized, connection and other opportunities. Its three
 * lists (start conditions, finish conditions and exit pathways) are each internal fields
 * serialized under their public names, and outside callers see them only as read-only
 * enumerations.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Operation : OperationBase
    {
        [DataMember]
        public OperationTrackingType TrackingMode { get; set; }
        [DataMember]
        public OperationLocatorMode OperationLocatorMode { get; set; }
        [DataMember]
        public string ERPIdentity { get; set; }
        [DataMember]
        public string ERPIdentityValue { get; set; }
        [DataMember]
        public bool AllowMultipleUnits { get; set; }
        [DataMember]
        public bool AllowSerialRanges { get; set; }

        [DataMember]
        public int AssemblyOpportunityCount { get; set; }
        [DataMember]
        public int ComponentOpportunityCount { get; set; }

        [DataMember]
        public int PolarizedOpportunity { get; set; }
        [DataMember]
        public int NonPolarizedOpportunity { get; set; }
        [DataMember]
        public int ConnectionOpportunities { get; set; }
        [DataMember]
        public int OtherOpportunities { get; set; }

        #region StartConditions

        /// <summary>
        /// The field initializer gives an empty list to operations built with new. The public
        /// StartConditions property returns this same instance, so additions made inside the
        /// assembly show through it.
        /// </summary>
        [DataMember(Name = "StartConditions")]
        internal List<Condition> StartConditionsList = new List<Condition>();

        public IEnumerable<Condition> StartConditions
        {
            get { return this.StartConditionsList; }
        }

        #endregion

        #region FinishConditions

        [DataMember(Name = "FinishConditions")]
        internal List<Condition> FinishConditionsList = new List<Condition>();

        public IEnumerable<Condition> FinishConditions
        {
            get { return this.FinishConditionsList; }
        }

        #endregion

        #region ExitPathways

        [DataMember(Name = "ExitPathways")]
        internal List<ExitPathway> ExitPathwaysList = new List<ExitPathway>();

        public IEnumerable<ExitPathway> ExitPathways
        {
            get { return this.ExitPathwaysList; }
        }

        #endregion
    }
}
