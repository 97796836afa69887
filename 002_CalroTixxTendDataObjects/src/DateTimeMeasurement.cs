/*
 * Measurement subtype that records a single date and time as its value.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class DateTimeMeasurement : Measurement
    {
        [DataMember]
        public DateTime DateTimeValue { get; set; }
    }
}
