/*
 * A named flow holding a list of OperationBase entries, so one flow can mix single Operation
 * objects and OperationGroup objects. The list is serialized as Operations through an internal
 * property, and outside callers enumerate the same instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ProcessFlow
    {
        #region operations

        [DataMember(Name = "Operations")]
        internal List<OperationBase> OperationsList
        {
            get { return this.operations; }
            set { this.operations = value; }
        }

        private List<OperationBase> operations = new List<OperationBase>();

        public IEnumerable<OperationBase> Operations
        {
            get { return this.OperationsList; }
        }

        #endregion

        [DataMember]
        public Guid Id { get; internal set; }
        [DataMember]
        public string Name { get; set; }
    }
}
