/*
 * Copies a list element by element, storing each element's Clone() result in the same order; null
 * elements stay null.
 */
using System;
using System.Collections.Generic;

namespace Zaldazo.Utilities
{
    public class CloneableList<T> : List<T> where T : ICloneable
    {
        public CloneableList<T> Clone()
        {
            CloneableList<T> newList = new CloneableList<T>();

            foreach (T entry in this)
            {
                T newValue = entry;

                ICloneable cloneable = newValue as ICloneable;

                if (cloneable != null)
                {
                    newValue = (T)cloneable.Clone();
                }

                newList.Add(newValue);
            }
            return newList;
        }
    }
}
