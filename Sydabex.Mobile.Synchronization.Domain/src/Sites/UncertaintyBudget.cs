namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System;
    using System.Collections.Generic;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Mobile.Synchronization.Domain.Models.Assets;

    /// <summary>
    /// Uncertainty budget for one parameter within a company. SiteId and TechniqueId are nullable,
    /// so a budget need not be tied to a site or technique. Confidence and CoverageFactor are both
    /// nullable decimals and are stored side by side, with nothing here that derives one from the
    /// other, so either may be missing. ActivationDate and ExpirationDate are also nullable, which
    /// leaves the validity window open at either end. Tools lists the tools the budget applies to.
    /// </summary>
    public class UncertaintyBudget : BaseEntity
    {
        /// <summary>
        /// Gets or sets the CompanyId
        /// </summary>
        public int CompanyId { get; set; }

        /// <summary>
        /// Gets or sets the ParameterId
        /// </summary>
        public int ParameterId { get; set; }

        /// <summary>
        /// Gets or sets the Site Id
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// Gets or sets Budget Name
        /// </summary>
        public string BudgetName { get; set; }

        /// <summary>
        /// Gets or sets the TechniqueId
        /// </summary>
        public int? TechniqueId { get; set; }
        
        /// <summary>
        /// Gets or sets Comments
        /// </summary>
        public string Comments { get; set; }

        /// <summary>
        /// Gets or sets the Significant Digits
        /// </summary>
        public int SignificantDigits { get; set; }
        
        /// <summary>
        /// Gets or sets the DegreesOfFreedom deviation
        /// </summary>
        public int DegreesOfFreedom { get; set; }

        /// <summary>
        /// Gets or sets the Confidence
        /// </summary>
        public decimal? Confidence { get; set; }
        
        /// <summary>
        /// Gets or sets the Coverage Factor
        /// </summary>
        public decimal? CoverageFactor { get; set; }

        /// <summary>
        /// Gets or sets the coverage factor distribution
        /// </summary>
        public CoverageFactorDistribution CoverageFactorDistribution { get; set; }

        /// <summary>
        /// Gets or sets the Activation Date
        /// </summary>
        public DateTime? ActivationDate { get; set; }

        /// <summary>
        /// Gets or sets the Expiration Date
        /// </summary>
        public DateTime? ExpirationDate { get; set; }

        /// <summary>
        /// Gets or sets the Tools this budget is set for
        /// </summary>
        public virtual ICollection<Tool> Tools { get; set; }
    }
}
