/*
 * Reflection helpers that find classes in an assembly for serializer known-type lists.
 * GetDerivedTypes is an extension method that the abstract bases call, and GetDataObjectKnownTypes
 * scans this assembly once and caches the result in static fields.
 */
namespace CalroTix.xTend.DataObjects
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    internal static class DerivedClassHelper
    {
        static Type[] knownTypes;
        public static IEnumerable<Type> GetDerivedTypes(this Type baseType, Assembly assembly)
        {
            // IsSubclassOf matches indirect subclasses as well but excludes baseType itself, and
            // the query runs only when it is enumerated.
            return from t in assembly.GetTypes()
                   where t.IsSubclassOf(baseType)
                   select t;
        }

        private static bool dataObjectKnownTypesLoaded = false;
        public static Type[] GetDataObjectKnownTypes()
        {
            if (dataObjectKnownTypesLoaded == false)
            {
                dataObjectKnownTypesLoaded = true;
                knownTypes = (from t in Assembly.GetExecutingAssembly().GetTypes()
                              where t.IsClass && t.Namespace == "CalroTix.xTend.DataObjects"
                              select t).ToArray();
                return knownTypes;
            }

            return knownTypes;
        }
    }
}
