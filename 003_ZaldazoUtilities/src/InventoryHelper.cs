namespace Zaldazo.Utilities
{
    #region Using Directives

    using System;
    using System.Collections.Generic;

    #endregion //Using Directives

    /// <summary>
    /// Provides a common set of helper methods for handling unique inventory IDs.
    /// </summary>
    public static class InventoryHelper
    {
        #region Methods

        /// <summary>
        /// Creates the unique ID.
        /// </summary>
        /// <returns></returns>
        public static string CreateUniqueID()
        {
            return DateTime.Now.Ticks.ToString();
        }

        /// <summary>
        /// Creates a list of unique id's by stepping the current datetime.
        /// </summary>
        /// <param name="qty">The quantity.</param>
        /// <returns></returns>
        public static List<string> CreateUniqueIDs(int qty)
        {
            List<string> uniqueIDs = new List<string>();
            long lastTime = DateTime.Now.Ticks;

			for (int i = 0; i < qty; i++)
			{
				lastTime += i;
				uniqueIDs.Add(lastTime.ToString());
			}

            return uniqueIDs;
        }

        /// <summary>
        /// Creates the unique ID.
        /// </summary>
        /// <param name="guid">The unique identifier.</param>
        /// <returns></returns>
        public static string CreateUniqueID(System.Guid guid)
        {
            return guid.ToString().Replace("-", string.Empty).ToUpperInvariant();
        }

        #endregion //Methods
    }
}
