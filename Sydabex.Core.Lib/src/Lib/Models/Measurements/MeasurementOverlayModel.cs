/*
 * Holds plain settable values with no logic: one channel's computed statistics, its tolerance
 * limits and settings, its resolution, and its nominal and expected values.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Models.Measurements
{
    /// <summary>
    /// One channel's results of an overlaid earlier run, with the point and set values needed to
    /// judge it on its own.
    /// </summary>
    public class MeasurementOverlayModel
    {
        public int? Channel { get; set; }

        public string Values { get; set; }

        public MeasurementResult Result { get; set; }

        /// <summary>
        /// The statistics from MU through CV are double, while the tolerance, resolution, nominal
        /// and expected values are decimal. C# has no implicit conversion between the two, so
        /// comparing one group with the other needs an explicit cast.
        /// </summary>
        public double? MU { get; set; }

        public double? Mean { get; set; }

        public double? SD { get; set; }

        public double? Range { get; set; }

        public double? Delta { get; set; }

        public double? TUR { get; set; }

        public double? TAR { get; set; }

        public double? MaxValue { get; set; }

        public double? MinValue { get; set; }

        public double? Error { get; set; }

        public double? CV { get; set; }

        public decimal? ToleranceMinimum { get; set; }

        public decimal? ToleranceMaximum { get; set; }

        public ToleranceType ToleranceType { get; set; }

        public SpecificationMode SpecificationMode { get; set; }

        public ToleranceMode ToleranceMode { get; set; }

        public ToleranceUnit ToleranceUnit { get; set; }

        /// <summary>
        /// This is non-nullable, unlike Resolution, so it reads 0 when never set.
        /// </summary>
        public decimal ResolutionCount { get; set; }

        public decimal? Resolution { get; set; }

        public decimal? AdjustmentThreshold { get; set; }

        public bool RequireAdjustment { get; set; }

        public decimal? Nominal { get; set; }

        public bool UseExpectedValue { get; set; }

        public decimal? ExpectedValue { get; set; }
    }
}
