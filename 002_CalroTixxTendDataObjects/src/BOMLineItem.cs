/*
 * Serializable BOM line holding an internal part, its quantity and references, lists of approved
 * manufacturer, vendor and alternate parts, option codes and revision settings. Each list property
 * returns its live backing field, which is serialized under the capitalized property name, and
 * only this assembly can swap a list out. ReferenceList derives a cleaned sequence from the
 * References string on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    public class BOMLineItem
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string ItemNumber { get; set; }

        [DataMember]
        public InternalPart Part { get; set; }

        [DataMember(Name = "ApprovedManufacturerParts")]
        List<ManufacturerPart> approvedManufacturerParts = new List<ManufacturerPart>();

        public List<ManufacturerPart> ApprovedManufacturerParts 
        { 
            get
            {
                return approvedManufacturerParts;
            }
            internal set
            {
                approvedManufacturerParts = value;
            }
        }

        [DataMember(Name = "ApprovedVendorParts")]
        List<VendorPart> approvedVendorParts = new List<VendorPart>();

        public List<VendorPart> ApprovedVendorParts
        {
            get
            {
                return approvedVendorParts;
            }
            internal set
            {
                approvedVendorParts = value;
            }
        }

        [DataMember(Name = "ApprovedAlternateParts")]
        List<InternalPart> approvedAlternateParts = new List<InternalPart>();

        public List<InternalPart> ApprovedAlternateParts
        {
            get
            {
                return approvedAlternateParts;
            }
            internal set
            {
                approvedAlternateParts = value;
            }
        }

        [DataMember]
        public double Quantity { get; set; }

        [DataMember]
        public string References { get; set; }

        public IEnumerable<string> ReferenceList
        {
            // A null References yields an empty list; an empty string also yields nothing, because
            // every split entry is empty and removed.
            get 
            {
                // special case
                if (References == null)
                    return new List<string>();

                // Splits on commas, drops empty entries, then trims each piece: " R1, R2,,R3 "
                // gives R1, R2 and R3, while "R1, ,R2" gives R1, an empty string and R2, because
                // the blank entry is not empty until trimmed.
                String[] referenceSplit = References.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                // Select runs lazily over the array split at read time, so a later change to
                // References does not alter a sequence already returned.
                return referenceSplit.Select(s => s.Trim());
            }
        }

        [DataMember(Name = "OptionCodes")]
        List<string> optionCodes = new List<string>();

        [DataMember]
        public string RevisionList { get; set; }

        [DataMember]
        public RevisionMode RevisionMode
        {
            get { return revisionMode; }
            set { revisionMode = value; }
        }

        public List<string> OptionCodes
        {
            get
            {
                return optionCodes;
            }
            internal set
            {
                this.optionCodes = value;
            }
        }

        RevisionMode revisionMode;

    }
}
