namespace Sydabex.Mobile.Synchronization.Domain.Models.Standards
{
    using System;

    using Sydabex.Core.Entity;
    using Sydabex.Database.Interfaces;

    /// <summary>
    /// Specification Tolerance
    /// </summary>
    public sealed class SpecificationTolerance : BaseEntity, IDataVersion, ILocallyAdded
    {
        /// <summary>
        /// Gets or sets the Accuracy Class
        /// </summary>
        public string AccuracyClass { get; set; }

        /// <summary>
        /// Gets or sets the Evaluation Order
        /// </summary>
        public int EvaluationOrder { get; set; }

        /// <summary>
        /// Gets or sets the Updated On Utc
        /// </summary>
        public DateTime UpdatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets Created On Utc
        /// </summary>
        public DateTime CreatedOnUtc { get; set; }

        /// <summary>
        /// Gets or sets DataVersion
        /// </summary>
        public byte[] DataVersion { get; set; }

        /// <summary>
        /// Gets or sets the Minimum
        /// </summary>
        public decimal? Minimum { get; set; }

        /// <summary>
        /// Gets or sets the Maximum
        /// </summary>
        public decimal? Maximum { get; set; }

        /// <summary>
        /// Gets or sets Precision
        /// </summary>
        public decimal? Precision { get; set; }

        /// <summary>
        /// Gets or sets Resolution Count
        /// </summary>
        public decimal ResolutionCount { get; set; }

        /// <summary>
        /// Gets or sets Specification Id
        /// </summary>
        public int SpecificationId { get; set; }

        /// <summary>
        /// Gets or sets IsLocallyAdded
        /// </summary>
        public bool IsLocallyAdded { get; set; }

        /// <summary>
        /// Gets or sets PrecisionFormula
        /// </summary>
        public string PrecisionFormula { get; set; }

        /// <summary>
        /// Gets or sets MaximumFormula
        /// </summary>
        public string MaximumFormula { get; set; }

        /// <summary>
        /// Gets or sets MinimumFormula
        /// </summary>
        public string MinimumFormula { get; set; }
    }
}
