namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Class that contains information for given MeasurementSet.
    /// </summary>
    public class MeasurementSetDescriptor
    {
        /// <summary>
        /// Measurement set identity for which we are getting data.
        /// </summary>
        public int MeasurementSetId { get; set; }
        /// <summary>
        /// Decimal places setting for viewing data.
        /// </summary>
        public int? DecimalPlaces { get; set; }
        /// <summary>
        /// Significant digits setting for viewing data.
        /// </summary>
        public int? SignificantFigures { get; set; }
    }
}
