using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// Contains information about a symptom allowed by the system for quality control.
    /// </summary>
    [DataContract()]
    public class Symptom : TrackedDataItem
    {
        /// <summary>
        /// Current corrective action status for the symptom
        /// </summary>
        [DataMember]
        public SymptomStatus Status { get; set; }

        /// <summary>
        /// User displayed comment of the symptom in the database
        /// </summary>
        [DataMember]
        public String Comment { get; set; }

        /// <summary>
        /// Code of the symptom
        /// </summary>
        [DataMember]
        public String SymptomCode { get; set; }

        /// <summary>
        /// User specified symptom category/class/ or department
        /// </summary>
        [DataMember]
        public String Category { get; set; }

        /// <summary>
        /// User written description of the symptom
        /// </summary>
        [DataMember]
        public String Description { get; set; }

        /// <summary>
        /// Part Number named specified in the symtom class
        /// </summary>
        [DataMember]
        public String PartNumber { get; set; }

        /// <summary>
        /// The reference designator (i.e. "R3") specified in the symptom class for the defect instance.
        /// </summary>
        [DataMember]
        public String ReferenceDesignator { get; set; }

        /// <summary>
        /// Name of the computer associated with the symptom
        /// </summary>
        [DataMember]
        public String ComputerName { get; set; }

        /// <summary>
        /// Connection number of the symptom
        /// </summary>
        [DataMember]
        public int Connection { get; set; }

        /// <summary>
        /// List of measurements associated with the collected symptom.
        /// </summary>
        public IEnumerable<Measurement> Measurements
        {
            get { return MeasurementList; }
        }

        /// <summary>
        /// Internal list used by the datacontract serialiizer for measurements.
        /// </summary>
        [DataMember(Name = "Measurements")]
        internal List<Measurement> MeasurementList = new List<Measurement>();
    }
}
