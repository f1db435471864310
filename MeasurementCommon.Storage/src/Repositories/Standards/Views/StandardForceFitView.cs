namespace MeasurementCommon.Storage.Repositories.Standards.Views
{
    /// <summary>
    /// View model for standard fit view of standards.
    /// </summary>
    public sealed class StandardForceFitView
    {
        /// <summary>
        /// Is force driven tool.
        /// </summary>
        public bool ApplyForce { get; set; }
        /// <summary>
        /// Is it a method of fit.
        /// </summary>
        public bool ApplyFit { get; set; }
    }
}
