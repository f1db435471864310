using System.Collections.Generic;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// Result of changing the primary or secondary tool: the measurement tool used and the points
    /// it was applied to.
    /// </summary>
    public class ChangePrimaryToolResultView
    {
        public int MeasurementToolId { get; set; }

        public List<int> MeasurementPointIds { get; set; }

        public bool IsToolRangesAvailable { get; set; }

        public bool AllMeasurementPointsHasNominalOrExpectedValue { get; set; }
    }
}
