/*
 * Serializable part attribute definition with a name, description, type, unit and the list values
 * it allows, all set only inside this assembly.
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
    public class PartAttribute
    {
        [DataMember]
        public string Name { get; internal set; }

        [DataMember]
        public string Description { get; internal set; }

        [DataMember]
        public PartAttributeType PartAttributeType { get; internal set; }

        [DataMember]
        public string UnitOfMeasure { get; internal set; }

        #region [AvailableListValues]
        [DataMember(Name = "AvailableListValues")]
        internal List<string> ListValues = new List<string>();

        public IEnumerable<string> AvailableListValues
        {
            // Returns a copy of ListValues on every read, so callers cannot add or remove allowed
            // values through it.
            get { return ListValues.ToList(); }
        }
        #endregion

       
        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// Target of KnownType: the first call caches the subtypes of PartAttribute that
        /// DerivedClassHelper finds in this assembly, and later calls reuse them.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(PartAttribute), Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
            {
                return derivedTypes;
            }
        }
    }
}
