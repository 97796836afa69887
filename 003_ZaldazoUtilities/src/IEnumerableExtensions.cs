using System;
using System.Collections.Generic;
using System.Linq;
using Zaldazo.Utilities.Logging;

namespace Zaldazo.Utilities
{
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// Select single object or Default; in case of more than one match
        /// the error is logged and the first match is returned.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public static T TrySingleOrDefault<T>(this IEnumerable<T> source, Func<T, bool> expression)
        {
            if (source != null)
            {
                try
                {
                    return (source.SingleOrDefault(expression));
                }
                catch (Exception err)
                { //This means there is more than 1 hit for the same reference !
                    AppLog.Error(err); 
                    return (source.FirstOrDefault(expression));
                }
            }
            else
            {
                return default(T);
            }
        }
    }
}
