/*
 * Carries the accuracy settings for one parameter of a tool range: resolution, precision, range
 * bounds and limits, plus tolerance and precision types.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Services.Descriptors.Measurements
{
    public class UpdateAccuracyFieldsDescriptor
    {
        public int ToolRangeId { get; set; }

        public int ParameterId { get; set; }

        /// <summary>
        /// ResolutionCount is the only non-nullable decimal here, so it is zero when unset.
        /// </summary>
        public decimal ResolutionCount { get; set; }

        public decimal? Resolution { get; set; }

        public decimal? Precision { get; set; }

        public decimal? RangeMin { get; set; }

        public decimal? RangeMax { get; set; }

        public decimal? Minimum { get; set; }

        public decimal? Maximum { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public PrecisionType PrecisionType { get; set; }
    }
}
