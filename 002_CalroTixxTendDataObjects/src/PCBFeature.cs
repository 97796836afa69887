/*
 * Serializable feature of a PCB circuit carrying ids, a reference designator, an optional part
 * link, a footprint, mount side, feature type and position. DerivedTypes tells
 * DataContractSerializer which subtypes it may meet where a PCBFeature is declared, and caches
 * that lookup after the first call.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    [KnownType("DerivedTypes")]
    public class PCBFeature
    {
        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// Called through the KnownType attribute; the first call fills derivedTypes from
        /// DerivedClassHelper for this assembly, later calls return the stored array.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(PCBFeature), Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
            {
                return derivedTypes;
            }
        }

        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public Guid CircuitId { get; internal set; }

        [DataMember]
        public String ReferenceDesignator { get; set; }

        /// <summary>
        /// PartId is nullable, so a feature can be stored without a part id; PartNumber is a
        /// separate string not checked against it.
        /// </summary>
        [DataMember]
        public Nullable<Guid> PartId { get; set; }

        [DataMember]
        public string PartNumber { get; set; }

        [DataMember]
        public String FootprintName { get; set; }        

        [DataMember]
        public MountSide MountSide { get; set; }

        [DataMember]
        public FeatureType FeatureType { get; set; }

        [DataMember]
        public Double X { get; set; }

        [DataMember]
        public Double Y { get; set; }

        [DataMember]
        public Double Rotation { get; set; }
    }
}
