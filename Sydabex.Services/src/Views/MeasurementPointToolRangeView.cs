/*
 * Builds one measurement point to tool range view per given point id, all sharing the same tool
 * range id, in input order.
 */
using System.Linq;

namespace Sydabex.Services.Views
{
    public sealed class MeasurementPointToolRangeView
    {
        public int MeasurementPointId { get; set; }
        public int ToolRangeId { get; set; }

        public static MeasurementPointToolRangeView[] CreateViews(int[] measurementPointIds, int toolRangeId)
        {
            // Duplicate ids give duplicate views, and an empty array gives an empty result. A null
            // array makes Select throw.
            return measurementPointIds.Select(item => new MeasurementPointToolRangeView
            {
                MeasurementPointId = item,
                ToolRangeId = toolRangeId
            }).ToArray();
        }
    }
}
