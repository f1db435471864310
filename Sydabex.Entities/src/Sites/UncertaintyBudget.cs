using System;
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Assets;
using Sydabex.Entities.Commons;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Measurements;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents a measurement uncertainty budget entry in the system.
    /// This entity stores uncertainty budgets for different measurement parameters and techniques.
    /// </summary>
    /// <remarks>
    /// Based on analysis of the legacy system:
    /// - Maps to dbo.UNCERTAINTY_BUDGET table
    /// - CONFIDENCE_% → Confidence
    /// - COVERAGE_FACTOR and COVERAGE_FACTOR_DISTRIBUTION → CoverageFactor, CoverageFactorDistribution
    /// - Related UNCERTAINTY_COMPONENT entries link to this budget via UNCERTAINTY_BUDGET_ID
    /// </remarks>
    public class UncertaintyBudget : BaseEntity
    {
        /// <summary>
        /// Gets or sets the company identifier.
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the measurement parameter identifier.
        /// </summary>
        public int ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the service site identifier where this budget applies.
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// Gets or sets the budget name.
        /// </summary>
        public string BudgetName { get; set; }

        /// <summary>
        /// Gets or sets the technique identifier.
        /// </summary>
        public int? TechniqueId { get; set; }

        /// <summary>
        /// Gets or sets the comments for this uncertainty budget.
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets the number of significant digits for uncertainty calculations.
        /// </summary>
        public int SignificantDigits { get; set; }

        /// <summary>
        /// Gets or sets the degrees of freedom for uncertainty calculations.
        /// </summary>
        public int DegreesOfFreedom { get; set; }

        /// <summary>
        /// Gets or sets the confidence level percentage (e.g., 95.45 for 95.45% confidence).
        /// </summary>
        /// <remarks>
        /// Stored as decimal to preserve precision in calculations.
        /// Maps to UNCERTAINTY_BUDGET.CONFIDENCE_% in legacy system.
        /// </remarks>
        public decimal? Confidence { get; set; }

        /// <summary>
        /// Gets or sets the coverage factor used for uncertainty expansion.
        /// </summary>
        /// <remarks>
        /// Common values: 1.0 for standard uncertainty, 2.0 for 95% confidence,
        /// 3.0 for higher confidence levels.
        /// Maps to UNCERTAINTY_BUDGET.COVERAGE_FACTOR in legacy system.
        /// </remarks>
        public decimal? CoverageFactor { get; set; }

        /// <summary>
        /// Gets or sets the distribution type used for coverage factor calculation.
        /// </summary>
        /// <remarks>
        /// Determines how the coverage factor was calculated (normal, T-distribution, etc.).
        /// Maps to UNCERTAINTY_BUDGET.COVERAGE_FACTOR_DISTRIBUTION in legacy system.
        /// </remarks>
        public CoverageFactorDistribution CoverageFactorDistribution { get; set; }

        /// <summary>
        /// Gets or sets the activation date for this uncertainty budget.
        /// </summary>
        /// <remarks>
        /// The budget becomes valid for calibrations on or after this date.
        /// Maps to UNCERTAINTY_BUDGET.ACTIVATION_DATE in legacy system.
        /// </remarks>
        public DateTime? ActivationDate { get; set; }

        /// <summary>
        /// Gets or sets the expiration date for the uncertainty budget.
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the service site associated with this uncertainty budget.
        /// </summary>
        public virtual Site Site { get; set; }

        /// <summary>
        /// Gets or sets the laboratory service type (calibration technique) for this uncertainty budget.
        /// </summary>
        public virtual Technique Technique { get; set; }

        /// <summary>
        /// Gets or sets the measurement parameter for this uncertainty budget.
        /// </summary>
        public virtual Parameter Parameter { get; set; }

        /// <summary>
        /// Gets or sets the company for this uncertainty budget.
        /// </summary>
        public virtual Company Company { get; set; }

        /// <summary>
        /// Gets or sets the collection of tools using this uncertainty budget.
        /// </summary>
        public virtual ICollection<Tool> Tools { get; set; }

        /// <summary>
        /// Gets or sets the collection of measurements using this uncertainty budget.
        /// </summary>
        public virtual ICollection<Measurement> Measurements { get; set; }

        /// <summary>
        /// Gets or sets the collection of uncertainty components for this budget.
        /// </summary>
        /// <remarks>
        /// Navigation property for the collection of uncertainty components related to this budget.
        /// This establishes the one-to-many relationship where each budget can have multiple uncertainty components.
        /// </remarks>
        public virtual ICollection<UncertaintyComponent> UncertaintyComponents { get; set; }
    }
}
