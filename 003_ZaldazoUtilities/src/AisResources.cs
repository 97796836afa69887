/*
 * Wraps a ResourceManager for one base name and assembly, and looks up strings by name, logging
 * failures and never returning null. Build one instance per resource set and call GetString for
 * each lookup; an exception or a missing entry gives the fixed not-found text.
 */
using System;
using System.Reflection;
using System.Resources;


using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Assembly internal helper class to resource manager
    /// </summary>
    class AisResources
    {
        private ResourceManager resourceManager;

        /// <summary>
        /// Used to load specified assembly's string and argument message notifications for factory floor usage
        /// </summary>
        /// <param name="baseName">Used to identify resource class</param>
        /// <param name="assembly">The assembly to load resource's message notifications from</param>
        public AisResources(string baseName, Assembly assembly)
        {
            try
            {
                // If this throws, the failure is logged and resourceManager stays null; every
                // later GetString call then throws inside its own try and returns the fallback
                // text.
                resourceManager = new ResourceManager(baseName, assembly);
            }
            catch (Exception ex)
            {
                AppLog.Error("Failed to create internal resource manager in Zaldazo.Utilities.AisResources constructor");
                AppLog.Error(ex);
            }
        }

        public string GetString(string stringName)
        {
            var str = "";

            try
            {
                str = resourceManager.GetString(stringName);
            }
            catch (Exception ex)
            {
                AppLog.Error(ex);
                str = "String not found";
            }

            return str != null
                ? str
                : "String not found";
        }
    }
}
