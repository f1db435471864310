namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for tool of the condition.
    /// </summary>
    public sealed class ConditionToolView
    {
        /// <summary>
        /// Measurement condition identity.
        /// </summary>
        public int MeasurementConditionId { get; set; }
        /// <summary>
        /// Measurement tool identity.
        /// </summary>
        public int ToolId { get; set; }
        /// <summary>
        /// Environment identity.
        /// </summary>
        public int EnvironmentId { get; set; }
    }
}
