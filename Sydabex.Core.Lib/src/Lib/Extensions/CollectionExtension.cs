using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Sydabex.Core.Lib.Extensions
{
    public static class CollectionExtension
    {
        /// <summary>
        /// True for null or for a sequence without elements.
        /// </summary>
        public static bool Empty<T>(this IEnumerable<T> source)
        {
            return source == null || !source.Any();
        }

        public static bool NotEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Empty();
        }

        /// <summary>
        /// True when at least one value is not blank.
        /// </summary>
        public static bool AnyNotEmpty(this IEnumerable<string> values)
        {
            return values != null && values.Any(item => item.IsNotNullOrWhiteSpace());
        }

        /// <summary>
        /// The item at the index, or the default when the list is null or the index is out of range.
        /// </summary>
        public static T GetValueOrDefault<T>(this IList<T> source, int index)
        {
            return source != null && index >= 0 && index < source.Count ? source[index] : default(T);
        }

        public static bool IsIn<T>(this T value, IEnumerable<T> values)
        {
            return values != null && values.Contains(value);
        }

        public static bool IsIn<T>(this T value, params T[] values)
        {
            return values != null && values.Contains(value);
        }

        public static void AddIfNotExist<T>(this ICollection<T> source, T item)
        {
            if (!source.Contains(item))
            {
                source.Add(item);
            }
        }

        public static void AddRangeIfNotExist<T>(this ICollection<T> source, IEnumerable<T> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (var item in items)
            {
                source.AddIfNotExist(item);
            }
        }

        /// <summary>
        /// Consecutive parts of at most size items, in the source order; the last part holds the
        /// rest. For example, 250 items in parts of 100 give 100, 100 and 50.
        /// </summary>
        public static IEnumerable<IEnumerable<T>> Split<T>(this ICollection<T> source, int size)
        {
            for (var index = 0; index < source.Count; index += size)
            {
                yield return source.Skip(index).Take(size);
            }
        }

        /// <summary>
        /// Comma-separated values for a SQL IN list, numbers in invariant format; enums give their
        /// numeric value and nulls NULL.
        /// </summary>
        public static string AsSqlArray<T>(this IEnumerable<T> values)
        {
            return string.Join(",", values.Select(item => item == null ? "NULL" : item is Enum
                ? Convert.ToInt64(item, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)
                : Convert.ToString(item, CultureInfo.InvariantCulture)));
        }
    }
}
