/*
 * Names one batch field and the value to search for in it; the value is declared as object rather
 * than as a fixed type.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BatchSearchCriteria
    {
        [DataMember]
        public BatchFieldNames SearchFieldName { get; set; }

        [DataMember]
        public object SearchValue { get; set; }
    }
}
