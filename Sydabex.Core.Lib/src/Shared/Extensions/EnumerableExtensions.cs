/*
 * Helpers on sequences: a null-tolerant Any check and projections to arrays of distinct keys. The
 * IsAny overloads return false for a null source, while the SelectUniqueAsArray overloads call
 * Select directly, so a null source throws there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Core.Shared.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Null-safe Any.
        /// </summary>
        public static bool IsAny<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }

        public static bool IsAny<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source != null && source.Any(predicate);
        }

        public static int[] SelectUniqueAsArray<T>(this IEnumerable<T> source, Func<T, int> selector)
        {
            return source.Select(selector).Distinct().ToArray();
        }

        /// <summary>
        /// Distinct values the selector gives, nulls left out.
        /// </summary>
        public static int[] SelectUniqueAsArray<T>(this IEnumerable<T> source, Func<T, int?> selector)
        {
            return source.Select(selector).Where(item => item.HasValue).Select(item => item.Value).Distinct().ToArray();
        }

        /// <summary>
        /// Uses the default equality comparer of TKey, so reference keys compare by their Equals,
        /// and null keys stay in the result.
        /// </summary>
        public static TKey[] SelectUniqueAsArray<T, TKey>(this IEnumerable<T> source, Func<T, TKey> selector)
        {
            return source.Select(selector).Distinct().ToArray();
        }
    }
}
