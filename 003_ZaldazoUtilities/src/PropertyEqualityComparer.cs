/*
 * Makes sets, dictionaries and LINQ operators treat two items as equal when a selector yields
 * equal values from both. Equality uses the default comparer of the selected type, and the hash is
 * the selected value's own hash code.
 */
using System;
using System.Collections.Generic;

namespace Zaldazo.Utilities
{
    /// <summary>
    /// Compares two items by one field that a selector picks from each of them.
    /// </summary>
    public class PropertyEqualityComparer<TField, TCompareField> : IEqualityComparer<TField>
    {
        private readonly Func<TField, TCompareField> compareFieldSelector;

        public PropertyEqualityComparer(Func<TField, TCompareField> compareFieldSelector)
        {
            this.compareFieldSelector = compareFieldSelector;
        }

        public bool Equals(TField x, TField y)
        {
            return EqualityComparer<TCompareField>.Default.Equals(compareFieldSelector(x), compareFieldSelector(y));
        }

        public int GetHashCode(TField obj)
        {
            TCompareField field = compareFieldSelector(obj);
            // A null selected value hashes to 0, so such items share one bucket, and Equals still
            // matches them with each other.
            return field == null ? 0 : field.GetHashCode();
        }
    }
}
