/*
 * Serializable exit pathway with an id, a name and the conditions that finish it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;


namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class ExitPathway
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public String Name { get; internal set; }

        [DataMember(Name = "FinishConditions")]
        internal List<Condition> FinishConditionsList = new List<Condition>();

        public IEnumerable<Condition> FinishConditions
        {
            // Returns the backing list itself, not a copy, so callers see later changes to
            // FinishConditionsList.
            get { return FinishConditionsList; }
        }
    }
}
