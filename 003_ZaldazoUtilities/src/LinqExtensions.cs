/*
 * Extension methods over IEnumerable. MaxOrDefault, MinOrDefault and SumOrDefault check Any()
 * first and return a default for an empty source instead of calling Max, Min or Sum. Distinct with
 * a key selector filters lazily by key. The ToHashSet overloads project each element into a
 * HashSet, using the default comparer, a given comparer, or one built from a compare-field
 * selector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zaldazo.Utilities
{
    public static class LinqExtensions
    {
        /// <summary>
        /// Enumerable.Max throws InvalidOperationException on an empty sequence of a non-nullable
        /// value type. Here, for example, an empty list with o =&gt; o.Id gives 0 instead. The
        /// source is enumerated twice, once by Any and once by Max.
        /// </summary>
        public static TResult MaxOrDefault<TSource, TResult>(
            this IEnumerable<TSource> source,
            Func<TSource, TResult> selector)
        {
            return source.Any() ? source.Max(selector) : default(TResult);
        }

        /// <summary>
        /// Behaves like MaxOrDefault: an empty source gives default(TResult), such as 0 for int or
        /// null for a reference type, instead of an exception.
        /// </summary>
        public static TResult MinOrDefault<TSource, TResult>(
            this IEnumerable<TSource> source,
            Func<TSource, TResult> selector)
        {
            return source.Any() ? source.Min(selector) : default(TResult);
        }
        /// <summary>
        /// The nullable overloads differ from Enumerable.Sum only on empty input. For example, an
        /// empty source gives null here, while a non-empty source whose values are all null still
        /// sums to 0, because Sum skips nulls.
        /// </summary>
        public static decimal? SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, decimal?> selector)
        {
            return source.Any() ? source.Sum(selector) : default(decimal?);
        }

        /// <summary>
        /// Enumerable.Sum already returns 0 for an empty source, so the non-nullable overloads give
        /// the same results as calling Sum directly.
        /// </summary>
        public static decimal SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, decimal> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }

        public static int? SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, int?> selector)
        {
            return source.Any() ? source.Sum(selector) : default(int?);
        }

        public static int SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, int> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }

        public static double? SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, double?> selector)
        {
            return source.Any() ? source.Sum(selector) : default(double?);
        }

        public static double SumOrDefault<TSource>(
             this IEnumerable<TSource> source,
             Func<TSource, double> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }

        public static long? SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, long?> selector)
        {
            return source.Any() ? source.Sum(selector) : default(long?);
        }

        public static long SumOrDefault<TSource>(
           this IEnumerable<TSource> source,
           Func<TSource, long> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }

        public static float? SumOrDefault<TSource>(
            this IEnumerable<TSource> source,
            Func<TSource, float?> selector)
        {
            return source.Any() ? source.Sum(selector) : default(float?);
        }

        public static float SumOrDefault<TSource>(
           this IEnumerable<TSource> source,
           Func<TSource, float> selector)
        {
            return source.Any() ? source.Sum(selector) : 0;
        }

        /// <summary>
        /// Keeps the first element for each key and preserves the source order. For example,
        /// elements keyed A, B, A yield the first A and then B. The filtering is lazy, so keys are
        /// tracked only while the result is being enumerated.
        /// </summary>
        public static IEnumerable<TSource> Distinct<TSource, TKey>
            (this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
        {
            var seenKeys = new HashSet<TKey>();
            foreach (TSource element in source)
            {
                if (seenKeys.Add(keySelector(element)))
                {
                    yield return element;
                }
            }
        }

        /// <summary>
        /// Projected values that are equal under the default comparer collapse into one entry, so
        /// the set can hold fewer items than the source.
        /// </summary>
        public static HashSet<TField> ToHashSet<TSource, TField>(this IEnumerable<TSource> source,
                                                          Func<TSource, TField> fieldSelector)
        {
            HashSet<TField> hashList = new HashSet<TField>();
            foreach (TSource item in source)
            {
                hashList.Add(fieldSelector(item));
            }
            return hashList;

        }

        public static HashSet<TField> ToHashSet<TSource, TField>(this IEnumerable<TSource> source,
                                                        Func<TSource, TField> fieldSelector, 
                                                        IEqualityComparer<TField> comparer)
        {
            HashSet<TField> hashList = new HashSet<TField>(comparer);
            foreach (TSource item in source)
            {
                hashList.Add(fieldSelector(item));
            }
            return hashList;

        }

        //Example use: myCollection.ToHashSet(x => x, y => y.Name);
        public static HashSet<TField> ToHashSet<TSource, TField, TCompareField>(this IEnumerable<TSource> source,
                                                        Func<TSource, TField> fieldSelector,
                                                        Func<TField, TCompareField> compareFieldSelector) 
        {
            // A comparer is built from compareFieldSelector and passed to the comparer overload
            // above, so the sets are projected the same way.
            PropertyEqualityComparer<TField, TCompareField> comparer = new PropertyEqualityComparer<TField, TCompareField>(compareFieldSelector);
            return source.ToHashSet(fieldSelector, comparer);
        }

        /// <summary>
        /// Duplicates are dropped using the default equality comparer for TSource.
        /// </summary>
        public static HashSet<TSource> ToHashSet<TSource>(this IEnumerable<TSource> source)
        {
            return new HashSet<TSource>(source);
        }
    }
}
