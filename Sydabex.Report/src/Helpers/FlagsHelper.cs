using System;
using System.Collections.Generic;
using Sydabex.Core.Lib.Utils;

namespace Sydabex.Report.Helpers
{
    /// <summary>
    /// Splits a flags enum value into its set flags for report rows.
    /// </summary>
    public static class FlagsHelper
    {
        /// <summary>
        /// The single-bit flags set in the value, in ascending order.
        /// </summary>
        public static List<T> FlagsToList<T>(T flags) where T : struct, Enum
        {
            return flags.FlagsToList();
        }
    }
}
