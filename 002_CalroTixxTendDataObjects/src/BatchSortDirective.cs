/*
 * Names one batch field and a SortMode, which together say how a batch query orders its results by
 * that field.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BatchSortDirective
    {
        [DataMember]
        public BatchFieldNames FieldName { get; set; }
        [DataMember]
        public SortMode SortMode { get; set; }
    }
}
