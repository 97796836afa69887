namespace Zaldazo.Utilities
{
    #region Using Directives.
    using System;
    using System.Reflection;
    using System.Runtime.Serialization;
    #endregion

    /// <summary>
    /// Assembly free binder.
    /// </summary>
    public class VersionFreeBinder : SerializationBinder
    {
        /// <summary>
        /// Provides binding.
        /// </summary>
        /// <param name="assemblyName">Assembly name.</param>
        /// <param name="typeName">Type name.</param>
        /// <returns>Correct type based on framework assebmly rules.</returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type returnType = null;

            // Get simple name.
            string simpleName = assemblyName.Split(',')[0];

            // Loop through all the assemblies and try to find one
            // that has the same name as the requested one.
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly a in assemblies)
            {
                if (simpleName == a.FullName.Split(',')[0])
                {
                    // We found the one we need.
                    returnType = a.GetType(typeName);
                    break;
                }
            }

            return returnType;
        }
    }
}
