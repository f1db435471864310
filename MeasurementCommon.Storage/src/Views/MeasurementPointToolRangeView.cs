/*
 * Pairs measurement point ids with tool range ids.
 */
using System.Linq;

namespace MeasurementCommon.Storage.Views
{
    public class MeasurementPointToolRangeView
    {
        public int MeasurementPointId { get; set; }

        public int[] ToolRangeIds { get; set; }

        /// <summary>
        /// Builds one view per point id, and all views share the same toolRangeIds array. For
        /// example, ids {5, 7} with ranges {1, 2} give two views that both reference that one
        /// array.
        /// </summary>
        public static MeasurementPointToolRangeView[] CreateViews(
            int[] measurementPointIds,
            int[] toolRangeIds)
        {
            return measurementPointIds
                .Select(item => new MeasurementPointToolRangeView
                {
                    MeasurementPointId = item,
                    ToolRangeIds = toolRangeIds,
                })
                .ToArray();
        }
    }
}
