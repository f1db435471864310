using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Shared.Measurements.ToolRange;

namespace MeasurementCommon.Service.Extensions;

internal static class ToolRangeAccuracyFieldsViewExtension
{
    /// <summary>
    /// The first range of the parameter that holds the value: in TestValue mode the value must
    /// equal the range maximum; otherwise it must lie from the minimum up to the maximum, the
    /// maximum itself only for an end-inclusive range. Null when no range holds it.
    /// </summary>
    internal static ToolRangeAccuracyFieldsView GetApplicableToolRange(this List<ToolRangeAccuracyFieldsView> views,
        decimal? expectedValue, int parameterId)
    {
        return views
            .Where(item => item.ParameterId == parameterId)
            .FirstOrDefault(item => item.ToolRangeMode == ToolRangeMode.TestValue
                ? expectedValue == item.ToolRangeMax
                : expectedValue >= item.ToolRangeMin &&
                  (item.IsRangeEndInclusive ? expectedValue <= item.ToolRangeMax : expectedValue < item.ToolRangeMax));
    }
}
