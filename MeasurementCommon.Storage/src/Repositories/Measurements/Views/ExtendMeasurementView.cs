/*
 * Pairs a measurement point identity with an optional channel and optional condition, primary tool
 * and additional tool identities. Every field except the point identity is nullable.
 */
namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    public sealed class ExtendMeasurementView
    {
        /// <summary>
        /// Measurement point identity.
        /// </summary>
        public int MeasurementPointId { get; set; }
        /// <summary>
        /// Channel number.
        /// </summary>
        public int? Channel { get; set; }
        public int? MeasurementConditionId { get; set; }
        public int? MeasurementToolId { get; set; }
        public int? MeasurementAdditionalToolId { get; set; }
    }
}
