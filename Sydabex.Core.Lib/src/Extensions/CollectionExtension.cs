using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sydabex.Core.Extensions
{
    public static class CollectionExtension
    {
        /// <summary>
        /// Comma-separated ids for a SQL IN list.
        /// </summary>
        public static string ToStringIds<T>(this IEnumerable<T> ids)
        {
            return string.Join(",", ids.Select(item => Convert.ToString(item, CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Copies length elements starting at index into a new array.
        /// </summary>
        public static T[] SubArray<T>(this T[] source, int index, int length)
        {
            var result = new T[length];
            Array.Copy(source, index, result, 0, length);
            return result;
        }

        /// <summary>
        /// True for null, for an empty array and for an array of blank strings only.
        /// </summary>
        public static bool HasNoData(this string[] source)
        {
            return source == null || source.All(string.IsNullOrWhiteSpace);
        }
    }
}
