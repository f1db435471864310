/*
 * Reports the outcome of applying tools to measurement points: the two applied flags are fixed by
 * the constructor and read-only, while the point ids and the other two flags are filled in
 * afterwards.
 */
using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Whether the chosen primary and secondary tools were applied to their points.
    /// </summary>
    public class UpdateMeasurementToolResultView
    {
        public UpdateMeasurementToolResultView(bool isPrimaryToolApplied, bool isSecondaryToolApplied)
        {
            IsPrimaryToolApplied = isPrimaryToolApplied;
            IsSecondaryToolApplied = isSecondaryToolApplied;
        }

        public bool IsPrimaryToolApplied { get; }

        public bool IsSecondaryToolApplied { get; }

        /// <summary>
        /// Starts as an empty list, so ids can be added without a null check.
        /// </summary>
        public List<int> MeasurementPointIds { get; set; } = new List<int>();

        public bool IsToolRangesAvailable { get; set; }

        public bool AllMeasurementPointsHasNominalOrExpectedValue { get; set; }
    }
}
