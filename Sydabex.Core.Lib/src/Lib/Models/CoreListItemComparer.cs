/*
 * Compares string/int list items by Text alone, for use wherever an IEqualityComparer is taken,
 * such as Distinct or hash sets.
 */
using System;
using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models
{
    /// <summary>
    /// Treats list items with the same text as duplicates, whatever their values.
    /// </summary>
    public class CoreListItemComparer : IEqualityComparer<CoreListItem<string, int>>
    {
        public bool Equals(CoreListItem<string, int> x, CoreListItem<string, int> y)
        {
            // This also covers both arguments being null, which count as equal.
            if (ReferenceEquals(x, y))
            {
                return true;
            }

            if (x == null || y == null)
            {
                return false;
            }

            // Ordinal, so case matters: "Ab" and "ab" differ, while two items with null Text are
            // equal.
            return string.Equals(x.Text, y.Text, StringComparison.Ordinal);
        }

        public int GetHashCode(CoreListItem<string, int> obj)
        {
            // A null item or null Text hashes to 0, which agrees with Equals treating null Texts
            // as equal.
            return obj?.Text?.GetHashCode() ?? 0;
        }
    }
}
