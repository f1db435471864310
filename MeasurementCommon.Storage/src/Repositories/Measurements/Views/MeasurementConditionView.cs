using Sydabex.Core.Lib.Models.Measurements;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Merge class for measurement condition and measurement that measurement it belongs to.
    /// </summary>
    public sealed class MeasurementConditionView
    {
        /// <summary>
        /// Not null identity of measurement.
        /// </summary>
        public int MeasurementId { get; set; }
        /// <summary>
        /// Measurement condition view.
        /// </summary>
        public MeasurementConditionModel MeasurementConditionModel { get; set; }
    }
}
