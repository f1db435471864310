using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Storage.Repositories.Measurements.Views
{
    /// <summary>
    /// View class for information about selecting equipment specification type.
    /// </summary>
    public sealed class SelectSpecificationView
    {
        /// <summary>
        /// Select specification.
        /// </summary>
        public SelectSpecificationType SpecificationType { get; set; }
        /// <summary>
        /// Specification type identity.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Count of specifications.
        /// </summary>
        public int SpecificationCount { get; set; }
        /// <summary>          
        /// Specification source.
        /// </summary>
        public string Source { get; set; }
        /// <summary>
        /// Measurement standard group.
        /// </summary>
        public string Group { get; set; }
        /// <summary>
        /// Specification title.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Specification subtitle.
        /// </summary>
        public string Subtitle { get; set; }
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
