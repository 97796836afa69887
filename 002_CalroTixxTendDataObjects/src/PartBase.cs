/*
 * Abstract serializable base shared by internal, customer, manufacturer and vendor parts, holding
 * id, part number, revision, description, sequence, active and latest-version flags and a
 * dictionary of custom field values. DerivedTypes supplies the serializer with the subtypes
 * DerivedClassHelper reports, computed once and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    [KnownType("DerivedTypes")]
    public abstract class PartBase
    {
        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// KnownType target; the first call stores the lookup result, and every later call returns
        /// the same array.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(PartBase), Assembly.GetExecutingAssembly()).ToArray();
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
        public string PartNumber { get; set; }

        [DataMember]
        public string Revision { get; set; }

        [DataMember]
        public string Description { get; set; }
              

        [DataMember]
        public Int32 Sequence { get; set; }

        [DataMember]
        public Boolean Active { get; set; }

        /// <summary>
        /// LatestVersion can be set only inside this assembly, unlike Active.
        /// </summary>
        [DataMember]
        public Boolean LatestVersion { get; internal set; }

        [DataMember(Name = "CustomFieldValues")]
        Dictionary<string, string> customFieldValues = new Dictionary<string, string>();

        /// <summary>
        /// Returns the live dictionary, so callers add or change entries in place; keys use the
        /// default ordinal, case-sensitive string comparison.
        /// </summary>
        public Dictionary<string, string> CustomFieldValues 
        {
            get
            {
                return customFieldValues;
            }
            internal set
            {
                customFieldValues = value;
            }
        }
    }
}
