/*
 * Describes an uncertainty budget for a company and parameter, optionally per site and technique:
 * its name, comments, significant digits, degrees of freedom, confidence, coverage factor with its
 * distribution, and an optional activation and expiration window.
 */
using Sydabex.Core.Lib.Enums;
using System;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class UncertaintyBudgetResponse : BaseResponse
    {
        public int                                  CompanyId { get; set; }

        public int                                  ParameterId { get; set; }

        public int?                                 SiteId { get; set; }

        public int?                                 TechniqueId { get; set; }

        public string                               BudgetName { get; set; }

        public string                               Comments { get; set; }

        public int                                  SignificantDigits { get; set; }

        public int                                  DegreesOfFreedom { get; set; }

        /// <summary>
        /// Confidence and CoverageFactor are both nullable decimals, and the type does not compute
        /// one from the other.
        /// </summary>
        public decimal?                             Confidence { get; set; }

        public decimal?                             CoverageFactor { get; set; }

        public CoverageFactorDistribution           CoverageFactorDistribution { get; set; }
        
        /// <summary>
        /// Either end of the window may be null, and nothing here checks that activation precedes
        /// expiration.
        /// </summary>
        public DateTime?                            ActivationDate { get; set; }
        
        public DateTime?                            ExpirationDate { get; set; }
    }
}
