/*
 * Describes one component of an uncertainty budget, referenced by UncertaintyBudgetId: its name,
 * sensitivity coefficient, representation, distribution, evaluation type, degrees of freedom,
 * divisor, confidence, display order, and optional influence-quantity settings and formula
 * strings. Its numeric values are doubles, unlike the decimal fields of the budget, so moving
 * values between them needs explicit conversion.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Sites
{
    public sealed class UncertaintyComponentResponse : BaseResponse
    {
        public int                              UncertaintyBudgetId { get; set; }

        public string                           ComponentName { get; set; }

        public double                           SensitivityCoefficient { get; set; }

        public UncertaintyRepresentation        UncertaintyRepresentation { get; set; }

        public ProbabilityDistribution          ProbabilityDistribution { get; set; }
        
        public EvaluationType                   EvaluationType { get; set; }
        
        public string                           ComponentComments { get; set; }
        
        public int                              DegreesOfFreedom { get; set; }
        
        public int                              DisplayOrder { get; set; }
        
        public double                           Divisor { get; set; }
        
        /// <summary>
        /// A double here, while UncertaintyBudgetResponse.Confidence is a nullable decimal, so
        /// copying between them needs a cast and a null check.
        /// </summary>
        public double                           Confidence { get; set; }

        /// <summary>
        /// This flag has MeasuredValueType as its companion field; the type does not clear or check
        /// that field when the flag is false.
        /// </summary>
        public bool                             UncertaintyVaryOnMeasuredValue { get; set; }
        
        public MeasuredValueType                MeasuredValueType { get; set; }
        
        /// <summary>
        /// InfluenceType, InfluenceQuantityId and InfluenceUnitsId are nullable, so they can be
        /// absent when this flag is false; nothing here enforces that.
        /// </summary>
        public bool                             UncertaintyVaryOnInfluenceQuantity { get; set; }
        
        public InfluenceType?                   InfluenceType { get; set; }
        
        public int?                             InfluenceQuantityId { get; set; }
        
        public int?                             InfluenceUnitsId { get; set; }
        
        public string                           InfluenceList { get; set; }
        
        public string                           EvaluationFormula { get; set; }
        
        public string                           ExclusionCondition { get; set; }
        
        public bool                             IsInfluenceQuantityKnown { get; set; }
        
        /// <summary>
        /// Nullable enum with a separate name string; the two are stored independently.
        /// </summary>
        public InfluenceQuantitySource?         InfluenceQuantitySource { get; set; }
        
        public string                           InfluenceQuantitySourceName { get; set; }
    }
}
