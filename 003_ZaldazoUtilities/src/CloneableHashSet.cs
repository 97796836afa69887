/*
 * Builds a copy of the set in which every member is replaced by the result of its own Clone, so
 * changing the copy's objects leaves the original members untouched.
 */
using System;
using System.Collections.Generic;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// This is a HashSet of T, where T is ICloneable
    /// Used to create clone of itself, using the "Clone" T on each of the members
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class CloneableHashSet<T> : HashSet<T>
        where T : ICloneable
    {
        /// <summary>
        /// Performs a copy over all of the items of "Clone" for type T.
        /// </summary>
        /// <returns></returns>
        public CloneableHashSet<T> Clone()
        {
            CloneableHashSet<T> newSet = new CloneableHashSet<T>();
            foreach (T entry in this)
            {
                T item = entry;
                ICloneable cloneable = item;
                // A null member (possible when T is a reference type) fails this test and is added
                // as-is; if two clones compare equal, Add keeps only the first.
                if (cloneable != null)
                {
                    item = (T)cloneable.Clone();
                }
                newSet.Add(item);
            }
            return newSet;
        }
    }
}
