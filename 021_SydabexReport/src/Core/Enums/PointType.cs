namespace Sydabex.Report.Core.Enums
{
    /// <summary>
    /// Type of point.
    /// </summary>
    public enum PointType
    {
        /// <summary>
        /// Point type not selected.
        /// </summary>
        None = 0,

        /// <summary>
        /// Point for primary device.
        /// </summary>
        Primary,

        /// <summary>
        /// Point for secondary device.
        /// </summary>
        Secondary,

        /// <summary>
        /// Point for other sources.
        /// </summary>
        Other
    }
}
