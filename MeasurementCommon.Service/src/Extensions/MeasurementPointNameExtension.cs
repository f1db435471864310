using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementPointNameExtension
    {
        /// <summary>
        /// The configured point names, one a line, trimmed; no names give an empty list.
        /// </summary>
        public static List<string> ParseMeasurementPointsNames(this string measurementPointsNames)
        {
            return measurementPointsNames.IsNullOrWhiteSpace()
                ? new List<string>()
                : measurementPointsNames.SplitByNewLine().Select(item => item.Trim()).ToList();
        }
    }
}
