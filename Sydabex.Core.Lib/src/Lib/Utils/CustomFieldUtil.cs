using System;
using System.Linq;

namespace Sydabex.Core.Lib.Utils
{
    public static class CustomFieldUtil
    {
        /// <summary>
        /// A lookup pattern lists "text=value" items separated by '|'; a value is in the pattern
        /// when it equals one item's value exactly.
        /// </summary>
        public static bool IsInLookupPattern(string value, string pattern)
        {
            return pattern.Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(item => item.Split('='))
                .Any(keyValue => keyValue.Length == 2 && keyValue[1] == value);
        }
    }
}
