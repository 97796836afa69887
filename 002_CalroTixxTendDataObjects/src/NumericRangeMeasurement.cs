/*
 * Measurement subtype whose value is a numeric span, given by a start value and an end value.
 */
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class NumericRangeMeasurement : Measurement
    {
        [DataMember]
        public double StartValue { get; set; }
        [DataMember]
        public double EndValue { get; set; }
    }
}
