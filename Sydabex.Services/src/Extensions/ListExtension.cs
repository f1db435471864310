/*
 * Merges integer ids with the pipe-split parts of a string into one pipe-joined string; duplicates
 * are dropped by their text, so "02" and "2" both stay.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Services.Extensions
{
    public static class ListExtension
    {
        public static string JoinCompanyIds(this List<int> value, string items)
        {
            return string.Join("|", value.Select(item => item.ToString())
                .Concat(items.SplitByPipe()).Distinct());
        }
    }
}
