/*
 * Plain data carrier, without logic, for one budget component: how its uncertainty is expressed
 * and distributed, its sensitivity coefficient, divisor, confidence and degrees of freedom, the
 * influence quantity it may depend on, and the list of its values.
 */
namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// One component of an uncertainty budget with its values, as used to evaluate the budget.
    /// </summary>
    public class UncertaintyComponentView
    {
        public string ComponentName { get; set; }
        public double SensitivityCoefficient { get; set; }
        /// <summary>
        /// These non-nullable enums default to their zero member when never assigned.
        /// </summary>
        public UncertaintyRepresentation UncertaintyRepresentation { get; set; }
        public ProbabilityDistribution ProbabilityDistribution { get; set; }
        public double Divisor { get; set; }
        public double Confidence { get; set; }
        public int DegreesOfFreedom { get; set; }
        public EvaluationType EvaluationType { get; set; }
        /// <summary>
        /// Nullable, unlike the enum properties above, so an unset influence type holds null.
        /// </summary>
        public InfluenceType? InfluenceType { get; set; }
        public InfluenceQuantitySource? InfluenceQuantitySource { get; set; }
        public string InfluenceQuantitySourceName { get; set; }
        public bool IsInfluenceQuantityKnown { get; set; }
        public MeasuredValueType MeasuredValueType { get; set; }
        public string EvaluationFormula { get; set; }
        public string ExclusionCondition { get; set; }
        public bool UncertaintyVaryOnInfluenceQuantity { get; set; }
        public int? InfluenceUnitsId { get; set; }
        public bool UncertaintyVaryOnMeasuredValue { get; set; }
        public string InfluenceQuantityParameterName { get; set; }
        public string InfluenceQuantityToolTypeName { get; set; }
        /// <summary>
        /// Not initialized here, so it is null until assigned.
        /// </summary>
        public List<ComponentValue> ComponentValues { get; set; }
    }
}
