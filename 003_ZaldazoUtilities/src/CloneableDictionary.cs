/*
 * Copies a dictionary entry by entry, cloning each value through ICloneable and each key too when
 * the key type supports it; keys that aren't cloneable are reused as they are.
 */
using System;
using System.Collections.Generic;

namespace Zaldazo.Utilities
{
    public class CloneableDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TValue : ICloneable
    {
        public CloneableDictionary<TKey, TValue> Clone()
        {
            CloneableDictionary<TKey, TValue> newDict = new CloneableDictionary<TKey, TValue>();

            foreach (var entry in this)
            {
                TKey newKey = entry.Key;
                TValue newValue = entry.Value;

                ICloneable cloneable = newKey as ICloneable;
                
                if (cloneable != null)
                {
                    newKey = (TKey)cloneable.Clone();
                }

                // A null value gives a null cloneable and is copied as null.
                cloneable = newValue as ICloneable;

                if (cloneable != null)
                {
                    newValue = (TValue)cloneable.Clone();
                }

                newDict.Add(newKey, newValue);
            }
            return newDict;
        }
    }
}
