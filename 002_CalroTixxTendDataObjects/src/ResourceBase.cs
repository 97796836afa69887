namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class ResourceBase.  Base class for resources.
    /// </summary>
    [DataContract()]
    [KnownType("DerivedTypes")]
    public abstract class ResourceBase
    {
        private static Type[] derivedTypes;
        private static bool derivedTypesLoaded = false;
        static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                derivedTypesLoaded = true;
                derivedTypes = typeof(ResourceBase).GetDerivedTypes(Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }

            return derivedTypes;
        }

        /// <summary>
        /// Gets the ResourceId of the ResourceBase.
        /// </summary>
        [DataMember()]
        public Guid Id { get; internal set; }

        /// <summary>
        /// Gets the Name of the ResourceBase.
        /// </summary>
        [DataMember()]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Description of the ResourceBase.
        /// </summary>
        [DataMember()]
        public string Description { get; set; }
    }
}
