/*
 * Returns the enum member that follows src in Enum.GetValues order, which is sorted by underlying
 * value, wrapping from the last member to the first; a non-enum struct throws ArgumentException.
 */
using System;
using System.Reflection;

namespace Sydabex.Mobile.Extensions 
{
    public static class EnumExtension
    {
        public static T Next<T>(this T src) where T : struct
        {
            if (!typeof(T).GetTypeInfo().IsEnum)
            {
                throw new ArgumentException("Argumnent " + typeof(T).FullName + " is not an Enum");
            }

            var arr = (T[])Enum.GetValues(src.GetType());
            int j = Array.IndexOf(arr, src) + 1;
            // When src is not a defined member, IndexOf returns -1, so j is 0 and the first member
            // is returned.
            return (arr.Length == j) ? arr[0] : arr[j];
        }
    }
}
