using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Utils
{
    public static class EnumUtil
    {
        /// <summary>
        /// The single-bit members set in a flags value, in ascending order; zero members are
        /// left out.
        /// </summary>
        public static List<T> FlagsToList<T>(this T flags) where T : struct, Enum
        {
            var value = Convert.ToInt64(flags);
            return Enum.GetValues(typeof(T)).Cast<T>()
                .Where(item =>
                {
                    var bit = Convert.ToInt64(item);
                    return bit != 0 && (bit & (bit - 1)) == 0 && (value & bit) == bit;
                })
                .ToList();
        }

        /// <summary>
        /// The factor of one mask flag: the mask's n-th bit is the factor with id n + 1, e.g.
        /// BarometricPressure (4) gives BarometricPressure (3).
        /// </summary>
        public static EnvironmentFactors ToEnvironmentFactor(this EnvironmentMask flag)
        {
            var id = 1;
            for (var value = (int)flag; value > 1; value >>= 1)
            {
                id++;
            }

            return (EnvironmentFactors)id;
        }
    }
}
