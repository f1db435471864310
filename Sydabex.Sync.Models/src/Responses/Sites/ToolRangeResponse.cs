/*
 * Describes one measurement range of a tool: titles, parameter, uncertainty and resolution,
 * precision, range bounds, reference value, tolerance bounds and a set of mode and type enums.
 * Several numbers come with a companion formula string, and the enums name how they are read, but
 * the type only stores them and evaluates nothing.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class ToolRangeResponse : BaseResponse
    {
        public int              ToolId { get; set; }

        public string           RangeTitle { get; set; }

        public string           RangeSubtitle { get; set; }

        public int              ParameterId { get; set; }

        public decimal?         Uncertainty { get; set; }

        public decimal?         Resolution { get; set; }

        public bool             IsSelectable { get; set; }

        public bool             UseToolErrorCorrection { get; set; }
        
        /// <summary>
        /// Non-nullable, so it reads zero when unset, unlike the nullable Resolution above.
        /// </summary>
        public decimal          ResolutionCount { get; set; }

        public decimal?         Precision { get; set; }

        /// <summary>
        /// Formula strings sit beside numeric values; the type keeps both and neither fills nor
        /// checks one from the other.
        /// </summary>
        public string           PrecisionFormula { get; set; }

        public ToolRangeMode    RangeMode { get; set; }

        public decimal?         RangeMin { get; set; }
        
        public decimal?         RangeMax { get; set; }
        
        /// <summary>
        /// The only bound flag here; SpecificationResponse also carries IsRangeStartExcluded.
        /// </summary>
        public bool             IsRangeEndInclusive { get; set; }
        
        public decimal?         ReferenceValue { get; set; }
        
        public decimal?         ToleranceMin { get; set; }
        
        public string           ToleranceMinFormula { get; set; }
        
        public decimal?         ToleranceMax { get; set; }
        
        public string           ToleranceMaxFormula { get; set; }
        
        public ToleranceType    ToleranceType { get; set; }
        
        public PrecisionType    PrecisionType { get; set; }
        
        public TransformationType TransformationType { get; set; }

        public SpecificationMode SpecificationMode { get; set; }
        
        public ToleranceMode    ToleranceMode { get; set; }

        public ToleranceUnit    ToleranceUnit { get; set; }
    }
}
