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
        /// <summary>
        /// The last ID handed out, in ticks.
        /// </summary>
        private static long lastTicks;
        private static readonly object ticksLock = new object();

        #region Methods

        /// <summary>
        /// Creates the unique ID.
        /// </summary>
        /// <returns></returns>
        public static string CreateUniqueID()
        {
            return NextTicks().ToString();
        }

        /// <summary>
        /// Gives the current time in ticks, or one tick past the last ID handed out where the clock
        /// has not passed it, so no two IDs are the same.
        /// </summary>
        private static long NextTicks()
        {
            lock (ticksLock)
            {
                lastTicks = Math.Max(DateTime.Now.Ticks, lastTicks + 1);
                return lastTicks;
            }
        }

        /// <summary>
        /// Creates a list of unique id's by stepping the current datetime.
        /// </summary>
        /// <param name="qty">The quantity.</param>
        /// <returns></returns>
        public static List<string> CreateUniqueIDs(int qty)
        {
            List<string> uniqueIDs = new List<string>();

			for (int i = 0; i < qty; i++)
			{
				uniqueIDs.Add(NextTicks().ToString());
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
