namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Decimal places of a measurement set; null when none is set.
    /// </summary>
    public sealed class DecimalPlacesView
    {
        /// <summary>
        /// Measurement set identity.
        /// </summary>
        public int MeasurementSetId { get; set; }
        /// <summary>
        /// Decimal places for result information.
        /// </summary>
        public int? DecimalPlaces { get; set; }
    }
}
