/*
 * OperationBase that groups a list of Operation objects. The serializer reads and writes the list
 * through the internal OperationsList property, which wraps the private operations field; outside
 * callers see it only as an enumeration.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class OperationGroup : OperationBase
    {
        #region operations

        [DataMember(Name = "Operations")]
        internal List<Operation> OperationsList
        {
            get { return this.operations; }
            set { this.operations = value; }
        }

        private List<Operation> operations = new List<Operation>();

        public IEnumerable<Operation> Operations
        {
            get { return this.OperationsList; }
        }

        #endregion
    }
}
