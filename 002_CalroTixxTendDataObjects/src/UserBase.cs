/*
 * Abstract serializable base for users, holding a Guid id. KnownType names DerivedTypes, so the
 * serializer calls it to learn every subclass of UserBase in this assembly and can handle those
 * subclasses wherever a UserBase is declared.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Class UserBase.  Base class for User.
    /// </summary>
    [DataContract()]
    [KnownType("DerivedTypes")]
    public abstract class UserBase
    {
        private static Type[] derivedTypes;
        private static bool derivedTypesLoaded = false;
        static Type[] DerivedTypes()
        {
            if (derivedTypesLoaded == false)
            {
                // After the first call, the array is cached, so later calls skip the reflection
                // scan.
                derivedTypesLoaded = true;
                derivedTypes = typeof(UserBase).GetDerivedTypes(Assembly.GetExecutingAssembly()).ToArray();
                return derivedTypes;
            }

            return derivedTypes;
        }

        /// <summary>
        /// Gets the UserId of the UserBase.
        /// </summary>
        [DataMember()]
        public Guid Id { get; internal set; }
    }
}
