/*
 * An uncertainty budget for a parameter, owned by a company and optionally tied to a technique and
 * a site. It holds a coverage factor distribution and an optional window from activation date to
 * expiration date.
 */
namespace MeasurementCommon.Domain.Models.Uncertainties
{
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;

    public class UncertaintyBudget : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int CompanyId { get; set; }
        public int? TechniqueId { get; set; }
        public int ParameterId { get; set; }
        public int? SiteId { get; set; }
        public string BudgetName { get; set; }
        public string Comments { get; set; }
        public CoverageFactorDistribution CoverageFactorDistribution { get; set; }
        /// <summary>
        /// A new instance starts with 2 significant digits, 10 degrees of freedom, and 95.45 for
        /// both Confidence and CoverageFactor.
        /// </summary>
        public int SignificantDigits { get; set; } = 2;
        public int DegreesOfFreedom { get; set; } = 10;
        public decimal? Confidence { get; set; } = 95.45m;
        public decimal? CoverageFactor { get; set; } = 95.45m;
        public DateTime? ActivationDate { get; set; }
        public DateTime? ExpirationDate { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual Parameter Parameter { get; set; }

        /// <summary>
        /// Budget name and company id joined by a pipe.
        /// </summary>
        public string GetMetadata() => string.Format("{0}|{1}", this.BudgetName, this.CompanyId);
    }
}
