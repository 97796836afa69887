/*
 * Serializable part attribute value with name, description, type, units and nominal, maximum and
 * minimum values held as object, so one class can carry values of different types. The allowed
 * units travel as AvailableValueUnits, and DerivedTypes tells the serializer which subclasses it
 * may meet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;

namespace CalroTix.xTend.DataObjects
{
    /// <summary>
    /// This represents all part attributes stored as simple values
    /// (string, boolean, numeric, etc.)
    /// </summary>
    [DataContract]
    [KnownType("DerivedTypes")]
    public class PartAttributeValue
    {
        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Description { get; internal set; }

        [DataMember]
        public PartAttributeType PartAttributeType { get; internal set; }

        /// <summary>
        /// Enforces the value to be within the Nominal Value +\- tolerance
        /// </summary>
        [DataMember]
        public Boolean EnforceValue { get; set; }

        [DataMember]
        public string ValueUnits { get; set; }

        #region [AvailableValueUnits]
        /// <summary>
        /// Declared as IEnumerable but holding a List by default; the public getter copies it with
        /// ToList, so callers get a separate list.
        /// </summary>
        [DataMember(Name = "AvailableValueUnits")]
        internal IEnumerable<String> AvailableUnits = new List<string>();

        public IEnumerable<String> AvailableValueUnits
        {
            get { return AvailableUnits.ToList(); }
        }
        #endregion

        /// <summary>
        /// Because these are typed as object, the serializer writes each value with its runtime
        /// type, which it must know; boxed primitives such as double or string qualify.
        /// </summary>
        [DataMember]
        public object NominalValue { get; set; }

        [DataMember]
        public object MaximumValue { get; set; }

        [DataMember]
        public object MinimumValue { get; set; }

        
        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// Same cached known-type lookup as the other base classes, keyed on PartAttributeValue.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(PartAttributeValue), Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
            {
                return derivedTypes;
            }
        }
    }
}
