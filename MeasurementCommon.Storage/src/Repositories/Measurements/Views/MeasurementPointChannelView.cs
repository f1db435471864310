namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Channel count of a measurement point.
    /// </summary>
    public sealed class MeasurementPointChannelView
    {
        /// <summary>
        /// Measurement point identity.
        /// </summary>
        public int MeasurementPointId { get; set; }
        /// <summary>
        /// Number of channels for current measurement point.
        /// </summary>
        public int ChannelCount { get; set; }
    }
}
