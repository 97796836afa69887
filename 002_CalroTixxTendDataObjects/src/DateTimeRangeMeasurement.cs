/*
 * Measurement subtype whose value is a span of time, given by separate start and end DateTime
 * members.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class DateTimeRangeMeasurement : Measurement
    {
        [DataMember]
        public DateTime DateTimeStartValue { get; set; }
        [DataMember]
        public DateTime DateTimeEndValue { get; set; }
    }
}
