/*
 * Abstract base for posted records such as defects and measurements: an Id, an optional item Guid,
 * the item UID, the posting time and the operator. Its KnownType attribute names the DerivedTypes
 * method, which the data contract serializer calls to learn which subclasses may appear where a
 * TrackedDataItem is declared.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace CalroTix.xTend.DataObjects
{
    [DataContract]
    [KnownType("DerivedTypes")]
    public abstract class TrackedDataItem
    {
        static bool derivedTypesLoaded = false;

        static Type[] derivedTypes;

        /// <summary>
        /// Builds the type list on the first call from DerivedClassHelper over this assembly, then
        /// returns the cached array on later calls.
        /// </summary>
        static Type[] DerivedTypes()
        {
            if (!derivedTypesLoaded)
            {
                derivedTypesLoaded = true;
                derivedTypes = DerivedClassHelper.GetDerivedTypes(typeof(TrackedDataItem), System.Reflection.Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }
            else
                return derivedTypes;
        }

        [DataMember]
        public Guid Id { get; internal set; }

        [DataMember]
        public Guid? ItemId { get; set; }

        [DataMember]
        public string ItemUID { get; set; }

        [DataMember]
        public DateTime TimePosted { get; internal set; }

        [DataMember]
        public string Operator { get; set; }
    }
}
