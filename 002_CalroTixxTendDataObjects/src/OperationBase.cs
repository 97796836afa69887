/*
 * Abstract serializable operation with an id, name, description and sequence.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Reflection;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    [KnownType("DerivedTypes")]
    public abstract class OperationBase
    {
        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public String Name { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public Int32 Sequence { get; set; }        
            

        private static bool derivedTypesLoaded = false;
        private static Type[] derivedTypes;

        /// <summary>
        /// KnownType("DerivedTypes") makes DataContractSerializer call this for the types allowed
        /// where an OperationBase is declared; the first call caches what DerivedClassHelper finds
        /// in this assembly, later calls return that array.
        /// </summary>
        private static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(OperationBase), Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
            {
                return derivedTypes;
            }
        }
    }
}
