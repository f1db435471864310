namespace Sydabex.Core.Lib.Measurements.Tar
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Tolerance of a measurement point and of its tool ranges, as used to work out the test
    /// accuracy ratio (TAR) of the point.
    /// </summary>
    public class MeasurementFormModel
    {
        public int MeasurementPointId { get; set; }
        public int ToolId { get; set; }
        public int? ProductId { get; set; }
        public decimal? ToleranceMinimum { get; set; }
        public decimal? ToleranceMaximum { get; set; }
        public decimal? Resolution { get; set; }
        public decimal ResolutionCount { get; set; }
        public ToleranceType ToleranceType { get; set; }
        public ToleranceMode ToleranceMode { get; set; }
        public ToleranceUnit ToleranceUnit { get; set; }
        public decimal? OriginalExpectedValue { get; set; }
        public decimal? NominalRaw { get; set; }
        public bool UseExpectedValue { get; set; }
        public bool ToolRangeSelected { get; set; }
        public List<ToolFormModel> ToolFormModels { get; set; }

        /// <summary>
        /// Tolerance of one tool range selected on the point.
        /// </summary>
        public class ToolFormModel
        {
            public decimal? ToolResolution { get; set; }
            public decimal? ToolToleranceMin { get; set; }
            public decimal? ToolToleranceMax { get; set; }
            public decimal ToolResolutionCount { get; set; }
            public ToleranceType ToolToleranceType { get; set; }
        }
    }
}
