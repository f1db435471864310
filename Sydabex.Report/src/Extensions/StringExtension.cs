/*
 * Tests whether a dataset name is in a configured collection. IsConfiguredOld also answers true
 * for an empty collection, while IsConfigured answers false for one.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Report.Extensions
{
    public static class StringExtension
    {
        public static bool IsConfiguredOld(this ICollection<string> datasets, string dataset)
        {
            return !datasets.Any() || datasets.Contains(dataset);
        }

        public static bool IsConfigured(this ICollection<string> datasets, string dataset)
        {
            return datasets.Contains(dataset);
        }
    }
}
