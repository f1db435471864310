namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// Where a tool is placed at the client; each location field may be empty.
    /// </summary>
    public sealed class MeasurementToolExtendView
    {
        /// <summary>
        /// Measurement tool identity.
        /// </summary>
        public int ToolId { get; set; }
        /// <summary>
        /// Site at client where tool is located.
        /// </summary>
        public string ToolSite { get; set; }
        /// <summary>
        /// Room at client where tool is located.
        /// </summary>
        public string ToolRoom { get; set; }
        /// <summary>
        /// Station at client where tool is located.
        /// </summary>
        public string ToolStation { get; set; }
        /// <summary>
        /// Location at client where tool is located.
        /// </summary>
        public string ToolLocation { get; set; }
    }
}
