/*
 * Serializable description of a production batch. It holds the batch's identity, lot, quantity,
 * status and priority, and the process and optional assembly it builds. It also carries
 * serial-number and barcode templates, the responsible users, receiving-part details and option
 * codes. Members with internal setters, such as Id, WorkOrderId, WorkOrderNumber, PlanningStatus,
 * IsPanelized and the list properties, can be set by the serializer or by code in this assembly
 * but are read-only to outside callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class Batch
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Lot { get; set; }

        [DataMember]
        public Guid? WorkOrderId { get; internal set; }
        [DataMember]
        public string WorkOrderNumber { get; internal set; }

        [DataMember]
        public int Quantity { get; set; }
        [DataMember]
        public BatchType BatchType { get; set; }
        [DataMember]
        public BatchStatus Status { get; set; }
        [DataMember]
        public ProductionPlanningStatus PlanningStatus { get; internal set; }
        [DataMember]
        public BatchPriority Priority { get; set; }

        [DataMember]
        public BatchQuantityVerification QuantityVerificationMode { get; set; }

        [DataMember]
        public Guid ProcessId { get; set; }
        
        [DataMember]
        public Guid? AssemblyId { get; set; }

        [DataMember]
        public DateTime? ActivationDate { get; set; }

        [DataMember]
        public string PanelBarcodeTemplate { get; set; }
        [DataMember]
        public string BarcodeTemplate { get; set; }
        [DataMember]
        public string StartingSerialNumber { get; set; }
        [DataMember]
        public string EndingSerialNumber { get; set; }
        [DataMember]
        public bool IsPanelized { get; internal set; }
    
        #region Responsible Users

        /// <summary>
        /// Backing list for ResponsibleUsers. The getter hands out this same instance, so callers
        /// can add or remove users even though they cannot replace the list.
        /// </summary>
        List<UserBase> responsibleUsersList = new List<UserBase>();
        
        [DataMember]
        public List<UserBase> ResponsibleUsers 
        { 
            get { return this.responsibleUsersList; }
            internal set { this.responsibleUsersList = value; }
        }
        

        #endregion

        [DataMember]
        public Guid? ReceivingPartId { get; set; }
        [DataMember]
        public string ReceivingPartNumber { get; set; }
        [DataMember]
        public string ReceivingPartRevision { get; set; }
        [DataMember]
        public Guid? ReceivingVendorId { get; set; }

        [DataMember]
        public Guid? AssemblyVariantId { get; set; }

        [DataMember]
        public Guid? AssemblyConfigurationOptionId { get; set; }

        /// <summary>
        /// Backing list for OptionCodes. As with ResponsibleUsers, callers can change its contents
        /// through the getter, but only this assembly can replace it.
        /// </summary>
        List<string> optionCodes = new List<string>();
        
        [DataMember]
        public List<string> OptionCodes 
        {
            get { return this.optionCodes; }
            internal set { this.optionCodes = value; }
        }
        
        /// <summary>
        /// The CLR member is an internal field, but it is serialized under the contract name
        /// EffectiveOptionCodes, so the wire name matches the public property below.
        /// </summary>
        [DataMember(Name = "EffectiveOptionCodes")]
        internal List<string> effectiveOptionCodes = new List<string>();

        /// <summary>
        /// Read-only view over effectiveOptionCodes. It returns the list itself, not a copy, so it
        /// shows later changes made inside the assembly.
        /// </summary>
        public IEnumerable<string> EffectiveOptionCodes
        {
            get { return this.effectiveOptionCodes; }
        }
    }
}
