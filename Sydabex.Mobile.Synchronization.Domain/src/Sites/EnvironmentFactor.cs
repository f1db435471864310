namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Environmental reading (factor) recorded for an environment, optionally narrowed to one
    /// station. It carries the value and unit, a valid range and a warning range, the tool used to
    /// take the reading and its calibration due date, and expiration parts in days, hours and
    /// minutes. The bounds and expiration parts are all nullable, so any of them can be absent and
    /// code that reads them has to allow for null. IsCalculated is kept apart from UpdatedOnUtc,
    /// which is always set.
    /// </summary>
    public class EnvironmentFactor : BaseEntity
    {
        /// <summary>
        /// Environment this factor belongs to. It is an int, while Environment.EnvironmentId is a
        /// Guid, so the two cannot be compared directly.
        /// </summary>
        public int EnvironmentId { get; set; }

        /// <summary>
        /// Gets or sets the StationId
        /// </summary>
        public int? StationId { get; set; }

        /// <summary>
        /// Gets or sets the FactorId
        /// </summary>
        public EnvironmentFactors FactorId { get; set; }

        /// <summary>
        /// Gets or sets the Factor Name
        /// </summary>
        public string FactorName { get; set; }

        /// <summary>
        /// Gets or sets the Factor Value
        /// </summary>
        public decimal? FactorValue { get; set; }

        /// <summary>
        /// Gets or sets the Factor Uom
        /// </summary>
        public string FactorUom { get; set; }

        /// <summary>
        /// Gets or sets the Valid Uom
        /// </summary>
        public string ValidUom { get; set; }

        /// <summary>
        /// Gets or sets the Valid range min
        /// </summary>
        public decimal? ValidRangeMin { get; set; }

        /// <summary>
        /// Gets or sets the Valid range max
        /// </summary>
        public decimal? ValidRangeMax { get; set; }

        /// <summary>
        /// Gets or sets the ToolName
        /// </summary>
        public string ToolName { get; set; }

        /// <summary>
        /// Gets or sets the Serial Number
        /// </summary>
        public string ToolSerialNumber { get; set; }

        /// <summary>
        /// Gets or sets the ToolTag
        /// </summary>
        public string ToolTag { get; set; }

        /// <summary>
        /// Gets or sets the ToolTypeId
        /// </summary>
        public int? ToolTypeId { get; set; }

        /// <summary>
        /// Gets or sets the ToolCalibrationDue Date
        /// </summary>
        public DateTime? ToolCalibrationDue { get; set; }

        /// <summary>
        /// Gets or sets IsCalculated
        /// </summary>
        public bool IsCalculated { get; set; }

        /// <summary>
        /// Gets or sets the Updated On Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets the ExpirationDays
        /// </summary>
        public int? ExpirationDays { get; set; }

        /// <summary>
        /// Gets or sets the ExpirationHours
        /// </summary>
        public int? ExpirationHours { get; set; }

        /// <summary>
        /// Gets or sets the ExpirationMinutes
        /// </summary>
        public int? ExpirationMinutes { get; set; }

        /// <summary>
        /// Gets or sets the Warning Range Min
        /// </summary>
        public decimal? WarningRangeMin { get; set; }

        /// <summary>
        /// Gets or sets the Warning Range Max
        /// </summary>
        public decimal? WarningRangeMax { get; set; }
    }
}
