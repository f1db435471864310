using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Utils
{
    public static class EnvironmentUtils
    {
        /// <summary>
        /// True when the mask records no environment factor.
        /// </summary>
        public static bool IsEnvironmentLess(EnvironmentMask environmentMask)
        {
            return environmentMask == EnvironmentMask.NONE;
        }

        /// <summary>
        /// True when none of the masks records an environment factor.
        /// </summary>
        public static bool IsEnvironmentLess(this IEnumerable<EnvironmentMask> environmentMasks)
        {
            return environmentMasks.All(IsEnvironmentLess);
        }
    }
}
