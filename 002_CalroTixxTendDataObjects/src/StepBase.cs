/*
 * Abstract serializable step with an id, name, description, instruction heading and text, sequence
 * and a required flag; Activity is one subclass.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    [KnownType("DerivedTypes")]
    public abstract class StepBase
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string InstructionHeading { get; set; }

        [DataMember]
        public string Instruction { get; set; }

        /// <summary>
        /// Sequence is a plain Int32 with no uniqueness or range check here.
        /// </summary>
        [DataMember]
        public Int32 Sequence { get; set; }

        [DataMember]
        public Boolean IsRequired { get; set; }
               

        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// KnownType calls this for the subtypes allowed where a StepBase is declared; the first
        /// call caches DerivedClassHelper's result for this assembly, and later calls return the
        /// same array.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(StepBase), Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
            {
                return derivedTypes;
            }
        }
    }
}
