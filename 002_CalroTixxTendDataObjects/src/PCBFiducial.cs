using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// PCB feature that adds a fiducial type, a fiducial number and the id of a related feature.
    /// </summary>
    [DataContract]
    public class PCBFiducial : PCBFeature
    {
        [DataMember]
        public FiducialType FiducialType { get; set; }

        [DataMember]
        public Int32 FiducialNumber { get; set; }

        [DataMember]
        public Guid FiducialFeatureId { get; set; }
    }
}
