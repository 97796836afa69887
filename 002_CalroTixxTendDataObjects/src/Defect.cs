/*
 * Tracked record of one defect found on an item. It holds the defect's status, inspection codes,
 * where it was reported from, and the part, reference designator, layer and footprint it concerns,
 * with an X/Y position and a radius. It can also carry linked root-cause defects and symptoms.
 * Both lists are internal fields serialized under their public names, so outside callers get
 * read-only enumerations and only this assembly or the serializer fills them.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Defect : TrackedDataItem
    {
        [DataMember]
        public DefectStatus Status { get; set; }

        [DataMember]
        public string InspectionCode { get; set; }
        [DataMember]
        public string SourceInspectionCode { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string Indictment { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string Workstation { get; set; }
        [DataMember]
        public string ComputerName { get; set; }
        [DataMember]
        public string PartNumber { get; set; }
        [DataMember]
        public string ReferenceDesignator { get; set; }

        [DataMember]
        public DefectLayer Layer { get; set; }

        [DataMember]
        public string Footprint { get; set; }
        [DataMember]
        public int Connection { get; set; }
        [DataMember]
        public bool IsPolarized { get; set; }
        [DataMember]
        public double PositionX { get; set; }
        [DataMember]
        public double PositionY { get; set; }
        [DataMember]
        public double Radius { get; set; }

        [DataMember(Name = "RootCauseDefects")]
        internal List<Defect> RootCauseDefectList = new List<Defect>();

        public IEnumerable<Defect> RootCauseDefects
        {
            get { return this.RootCauseDefectList; }
        }

        [DataMember(Name = "Symptoms")]
        internal List<Symptom> SymptomList = new List<Symptom>();

        public IEnumerable<Symptom> Symptoms
        {
            get { return this.SymptomList; }
        }
    }
}
