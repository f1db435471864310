/*
 * Returns true both for null and for the type's default, so (int?)null and 0 each give true.
 */
using System;

namespace Sydabex.Mobile.Extensions
{
    public static class CommonExtension
    {
        public static bool IsNullOrDefault<T>(this T? value) where T : struct
        {
            return default(T).Equals(value.GetValueOrDefault());
        }
    }
}
