/*
 * Abstract base for every measurement kind. It adds to TrackedDataItem the measurement's name,
 * source type, MeasurementType and status, and where the measurement was taken: computer, part,
 * reference designator, component package, pin and units. Subclasses add the measured value
 * itself. Pin is nullable, so a measurement need not refer to any pin.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public abstract class Measurement : TrackedDataItem
    {
        [DataMember]
        public string MeasurementName { get; set; }
        [DataMember]
        public string SourceMeasurementType { get; set; }
        [DataMember]
        public MeasurementType Type { get; set; }
        [DataMember]
        public MeasurementStatus Status { get; set; }

        [DataMember]
        public string ComputerName { get; set; }
        [DataMember]
        public string PartNumber { get; set; }
        [DataMember]
        public string ReferenceDesignator { get; set; }
        [DataMember]
        public string ComponentPackage { get; set; }
        [DataMember]
        public int? Pin { get; set; }
        [DataMember]
        public string Units { get; set; }
    }
}
