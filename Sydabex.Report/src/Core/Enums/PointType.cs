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
        Other,

        /// <summary>
        /// Point of the current measurement, drawn as the primary device.
        /// </summary>
        Current = Primary,

        /// <summary>
        /// Point from a previous service of the same item, drawn as the secondary device.
        /// </summary>
        SamePrevious = Secondary,

        /// <summary>
        /// Point from a previous service of a similar item, drawn as an other source.
        /// </summary>
        SimilarPrevious = Other
    }
}
