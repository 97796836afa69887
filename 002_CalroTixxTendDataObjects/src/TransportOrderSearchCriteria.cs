/*
 * One search condition pairing a transport order field name with a value typed as object.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class TransportOrderSearchCriteria
    {
        [DataMember]
        public TransportOrderFieldNames SearchFieldName { get; set; }

        [DataMember]
        public object SearchValue { get; set; }
    }
}
