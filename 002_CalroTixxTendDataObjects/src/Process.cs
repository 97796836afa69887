/*
 * Describes a process revision: its identity, name, revision, type, sequence, latest-version flag,
 * production status, tracking mode and route enforcement. Its route is a primary ProcessFlow plus
 * lists of out-of-route operations and out-of-route flows, and it also carries opportunity counts.
 * Each list is serialized under its public name through an internal property that wraps a private
 * field. Outside callers get only a read-only enumeration of that same list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Process
    {
        [DataMember]
        public Guid Id { get; internal set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Revision { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public ProcessType ProcessType { get; set; }
        [DataMember]
        public int Sequence { get; set; }
        [DataMember]
        public bool LatestVersion { get; set; }
        [DataMember]
        public ProcessProductionStatus ProductionStatus { get; set; }
        [DataMember]
        public ProcessTrackingMode TrackingMode { get; set; }
        [DataMember]
        public EnforceRouting RouteEnforcementMode { get; set; }

        [DataMember]
        public ProcessFlow PrimaryProcessFlow { get; set; }

        #region OutOfRouteOperations

        /// <summary>
        /// The setter lets the serializer and code in this assembly replace the whole list; the
        /// field initializer gives objects built with new an empty one.
        /// </summary>
        [DataMember(Name = "OutOfRouteOperations")]
        internal List<Operation> OutOfRouteOperationsList
        {
            get { return this.outOfRouteOperations; }
            set { this.outOfRouteOperations = value; }
        }

        private List<Operation> outOfRouteOperations = new List<Operation>();

        public IEnumerable<Operation> OutOfRouteOperations
        {
            get { return this.OutOfRouteOperationsList; }
        }

        #endregion

        #region OutOfRouteFlows

        /// <summary>
        /// Same pattern as OutOfRouteOperationsList, applied to ProcessFlow entries.
        /// </summary>
        [DataMember(Name = "OutOfRouteFlows")]
        internal List<ProcessFlow> OutOfRouteFlowsList
        {
            get { return this.outOfRouteFlows; }
            set { this.outOfRouteFlows = value; }
        }

        private List<ProcessFlow> outOfRouteFlows = new List<ProcessFlow>();

        public IEnumerable<ProcessFlow> OutOfRouteFlows
        {
            get { return this.OutOfRouteFlowsList; }
        }

        #endregion

        [DataMember]
        public int AssemblyOpportunityCount { get; set; }
        [DataMember]
        public int ComponentOpportunityCount { get; set; }

        [DataMember]
        public int PolarizedOpportunity { get; set; }
        [DataMember]
        public int ConnectionOpportunities { get; set; }
        [DataMember]
        public int OtherOpportunities { get; set; }
    }
}
