/*
 * Measurement subtype holding one numeric reading together with separate nominal, minimum and
 * maximum values.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class NumericMeasurement : Measurement
    {
        [DataMember]
        public double Value { get; set; }
        [DataMember]
        public double NominalValue { get; set; }
        [DataMember]
        public double MinValue { get; set; }
        [DataMember]
        public double MaxValue { get; set; }
    }
}
