/*
 * Groups a measurement point with its set, parameter and tool type identities and its nominal and
 * expected values. The two decimals are nullable, while UseExpectedValue is a plain flag.
 */
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    public sealed class MeasurementToolPreselectionView
    {
        public MeasurementPoint MeasurementPoint { get; set; }
        public int ParameterId { get; set; }
        public int ToolTypeId { get; set; }
        public decimal? Nominal { get; set; }
        public decimal? ExpectedValue { get; set; }
        public bool UseExpectedValue { get; set; }
        /// <summary>
        /// Measurement set identity.
        /// </summary>
        public int MeasurementSetId { get; set; }
    }
}
