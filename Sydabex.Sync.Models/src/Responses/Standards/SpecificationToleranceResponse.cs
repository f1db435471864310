/*
 * Holds one tolerance of a specification, found by SpecificationId: an accuracy class, an
 * evaluation order, minimum, maximum and precision each as a nullable number with formula, a
 * resolution count, timestamps and a byte-array version.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Standards
{
    public sealed class SpecificationToleranceResponse : BaseResponse
    {
        public string   AccuracyClass { get; set; }

        /// <summary>
        /// A plain int; the type does not keep it unique per specification, so duplicates can be
        /// held.
        /// </summary>
        public int      EvaluationOrder { get; set; }

        public DateTime UpdatedOnUtc { get; set; }

        public DateTime CreatedOnUtc { get; set; }

        public byte[]   DataVersion { get; set; }

        public decimal? Minimum { get; set; }
        
        public string   MinimumFormula { get; set; }
        
        public decimal? Maximum { get; set; }
        
        public string   MaximumFormula { get; set; }
        
        public decimal? Precision { get; set; }
        
        public string   PrecisionFormula { get; set; }
        
        public decimal  ResolutionCount { get; set; }
        
        public int      SpecificationId { get; set; }
    }
}
