/*
 * Describes one specification of a standard for a parameter: range bounds each given as a nullable
 * number, a string and a formula, bound flags, mode, unit and type enums, minimum, maximum,
 * resolution and precision with their formulas, a function name, display order and flags.
 * SpecificationToleranceResponse carries a SpecificationId that can point at one of these. The
 * type stores all of this without evaluating any formula.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Standards
{
    public sealed class SpecificationResponse : BaseResponse
    {
        public decimal?             RangeMin { get; set; }

        /// <summary>
        /// Each range bound comes in three forms, number, string and formula; nothing here keeps
        /// them in step, so RangeMin 5 may sit beside a RangeMinString with other text.
        /// </summary>
        public string               RangeMinString { get; set; }

        public string               RangeMinFormula { get; set; }

        public decimal?             RangeMax { get; set; }

        public string               RangeMaxString { get; set; }

        public string               RangeMaxFormula { get; set; }

        /// <summary>
        /// The start uses an excluded flag and the end an inclusive flag, so both false means the
        /// start is included and the end excluded.
        /// </summary>
        public bool                 IsRangeStartExcluded { get; set; }

        public bool                 IsRangeEndInclusive { get; set; }

        public SpecificationMode    SpecificationMode { get; set; }

        public ToleranceMode        ToleranceMode { get; set; }

        public ToleranceUnit        ToleranceUnit { get; set; }

        public ToleranceType        ToleranceType { get; set; }

        public PrecisionType        PrecisionType { get; set; }

        public decimal?             Minimum { get; set; }

        public string               MinimumFormula { get; set; }
        
        public decimal?             Maximum { get; set; }
        
        public string               MaximumFormula { get; set; }
        
        public decimal?             Resolution { get; set; }
        
        public string               ResolutionFormula { get; set; }
        
        /// <summary>
        /// Non-nullable, so it reads zero when unset, while Resolution is nullable.
        /// </summary>
        public decimal              ResolutionCount { get; set; }
        
        public string               FunctionName { get; set; }
        
        public int                  ParameterId { get; set; }
        
        public int                  StandardId { get; set; }

        public string               SpecificationName { get; set; }
        
        public int                  DisplayOrder { get; set; }
        
        public bool                 AsPercentOfRange { get; set; }

        public decimal?             Precision { get; set; }
        
        public string               PrecisionFormula { get; set; }
        
        public byte[]               DataVersion { get; set; }

        /// <summary>
        /// Nothing here links this flag to any SpecificationToleranceResponse rows.
        /// </summary>
        public bool                 IsMultiTolerance { get; set; }
    }
}
