/*
 * Serializable internal part that extends PartBase with assembly, variant and configuration flags,
 * handling and packaging data, nominal, minimum and maximum values with tolerances, baking and
 * cooling limits, and receiving process details. Every member is a plain auto-property marked
 * DataMember, so each is written under its own property name. Nullable members can hold null as a
 * value distinct from false or zero, while the plain Boolean, Double and Int32 members read as
 * false or 0 when never set. The region blocks only group the code.
 */
using System;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class InternalPart : PartBase
    {
        #region [IsAssembly]
        /// <summary>
        /// DataContractSerializer writes the PartBase members first, then these in alphabetical
        /// order since no Order is set, so renaming a property changes both its element name and
        /// its position.
        /// </summary>
        [DataMember]
        public Boolean IsAssembly { get; set; }

        #endregion

        #region [PartType]
        [DataMember]
        public PartType PartType { get; set; }

        #endregion

        #region [PartLabel]
        [DataMember]
        public string PartLabel { get; set; }

        #endregion

        #region [IsConfigurable]
        [DataMember]
        public Boolean IsConfigurable { get; set; }

        #endregion

        #region [IsVariant]
        [DataMember]
        public Boolean IsVariant { get; set; }

        #endregion

        #region [VariantPartID]
        /// <summary>
        /// Only this assembly can set VariantPartID; null leaves it without a stored id.
        /// </summary>
        [DataMember]
        public Nullable<Guid> VariantPartID { get; internal set; }

        #endregion

        #region [IsRoHS]
        /// <summary>
        /// Three states: true, false, or null, which is kept apart from false.
        /// </summary>
        [DataMember]
        public Nullable<Boolean> IsRoHS { get; set; }

        #endregion

        #region [RoHSValue]
        [DataMember]
        public Nullable<Int32> RoHSValue { get; set; }

        #endregion

        #region [DefaultStockLocation]
        [DataMember]
        public string DefaultStockLocation { get; set; }

        #endregion

        #region [ExternalName]
        [DataMember]
        public string ExternalName { get; set; }

        #endregion

        #region [Weight]
        [DataMember]
        public Double Weight { get; set; }

        #endregion

        #region [ReleaseStatus]
        [DataMember]
        public ReleaseStatus ReleaseStatus { get; set; }

        #endregion

        #region [ReceivingProcess]
        /// <summary>
        /// ReceivingProcess has an internal setter while ReceivingProcessID is public, so outside
        /// code can set the id but not this string.
        /// </summary>
        [DataMember]
        public string ReceivingProcess { get; internal set; }

        #endregion

        #region [ReceivingProcessID]
        [DataMember]
        public Nullable<Guid> ReceivingProcessID { get; set; }

        #endregion

        #region [MountingTechnology]
        [DataMember]
        public MountTechnologyType MountingTechnology { get; set; }

        #endregion

        #region [IsPolarized]
        [DataMember]
        public Boolean IsPolarized { get; set; }

        #endregion

        #region [IsSocket]
        [DataMember]
        public Boolean IsSocket { get; set; }

        #endregion

        #region [PackageName]
        [DataMember]
        public string PackageName { get; set; }

        #endregion

        #region [SimultaneousLoading]
        [DataMember]
        public Nullable<Boolean> SimultaneousLoading { get; set; }

        #endregion

        #region [NominalValue]
        /// <summary>
        /// NominalValue, MaxValue, MinValue and both tolerances are plain doubles with no check
        /// here, so a minimum above the maximum is stored as given.
        /// </summary>
        [DataMember]
        public Double NominalValue { get; set; }

        #endregion

        #region [MaxValue]
        [DataMember]
        public Double MaxValue { get; set; }

        #endregion

        #region [MinValue]
        [DataMember]
        public Double MinValue { get; set; }

        #endregion

        #region [PositiveTolerance]
        [DataMember]
        public Double PositiveTolerance { get; set; }

        #endregion

        #region [NegativeTolerance]
        [DataMember]
        public Double NegativeTolerance { get; set; }

        #endregion

        #region [ComponentType]
        [DataMember]
        public ComponentType ComponentType { get; set; }

        #endregion

        #region [Handling]
        [DataMember]
        public Handling Handling { get; set; }

        #endregion

        #region [ProcessingSteps]
        [DataMember]
        public string ProcessingSteps { get; set; }

        #endregion

        #region [PackagingSize]
        [DataMember]
        public string PackagingSize { get; set; }

        #endregion

        #region [DefaultMSDLevel]
        [DataMember]
        public string DefaultMSDLevel { get; set; }

        #endregion

        #region [DefaultPasteSettings]
        [DataMember]
        public string DefaultPasteSettings { get; set; }

        #endregion

        #region [DefaultJEDECLevel]
        [DataMember]
        public string DefaultJEDECLevel { get; set; }

        #endregion

        #region [MaximumBakingCount]
        /// <summary>
        /// Counts and times are Int32 with no range check here, so negative values are kept as
        /// given.
        /// </summary>
        [DataMember]
        public Int32 MaximumBakingCount { get; set; }

        #endregion

        #region [DefaultBakingTime]
        [DataMember]
        public Int32 DefaultBakingTime { get; set; }

        #endregion

        #region [MaxBakingTime]
        [DataMember]
        public Int32 MaxBakingTime { get; set; }

        #endregion

        #region [SplicingTolerance]
        /// <summary>
        /// Unlike the other numeric figures, SplicingTolerance is nullable, so null can be told
        /// apart from 0.
        /// </summary>
        [DataMember]
        public Nullable<Double> SplicingTolerance { get; set; }

        #endregion

        #region [MaxCoolingCount]
        [DataMember]
        public Int32 MaxCoolingCount { get; set; }

        #endregion
    }
}
