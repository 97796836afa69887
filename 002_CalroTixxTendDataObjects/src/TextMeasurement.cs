using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains a measurement of a defect or component or board with a string value for the measurement.
    /// </summary>
    [DataContract()]
    public class TextMeasurement : Measurement
    {
        /// <summary>
        /// String value of the measurement
        /// </summary>
        [DataMember]
        public String Value { get; set; }

        /// <summary>
        /// Nominal value for the value measured
        /// </summary>
        [DataMember]
        public String NominalValue { get; set; }
    }
}
