namespace MeasurementCommon.Storage.Repositories.Standards.Views
{
    /// <summary>
    /// View model for specification of standards.
    /// </summary>
    public sealed class SpecificationStandardView
    {
        /// <summary>
        /// Count of standard specifications.
        /// </summary>
        public int SpecificationsCount { get; set; }
        /// <summary>
        /// Identity of measurement standard.
        /// </summary>
        public int StandardId { get; set; }
    }
}
