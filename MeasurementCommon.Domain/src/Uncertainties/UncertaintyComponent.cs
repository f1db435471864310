/*
 * One contribution to an uncertainty budget: a named component with a sensitivity coefficient, a
 * probability distribution, a divisor, degrees of freedom and a confidence, plus an evaluation
 * type and a representation. Flags and fields cover how the component varies with the measured
 * value or with an influence quantity and where that quantity comes from. It can carry an
 * evaluation formula and an exclusion condition, and it owns its UncertaintyValue rows.
 */
namespace MeasurementCommon.Domain.Models.Uncertainties
{
    using global::MeasurementCommon.Domain.Models.Tools;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;
    using System;
    using System.Collections.Generic;

    public class UncertaintyComponent : BaseMeasurementCommonEntity<int>, IUpdatedOnUtc, ICreatedOnUtc, ILogMetadata
    {
        public int UncertaintyBudgetId { get; set; }
        public string ComponentName { get; set; }
        public string ComponentComments { get; set; }
        /// <summary>
        /// A new instance gets a coefficient of 1, a percent representation, type B evaluation and
        /// 10 degrees of freedom.
        /// </summary>
        public double SensitivityCoefficient { get; set; } = 1;
        public ProbabilityDistribution ProbabilityDistribution { get; set; }
        public int DisplayOrder { get; set; }
        public UncertaintyRepresentation UncertaintyRepresentation { get; set; } = UncertaintyRepresentation.Percent;
        public EvaluationType EvaluationType { get; set; } = EvaluationType.TypeB;
        public bool UncertaintyVaryOnMeasuredValue { get; set; }
        public MeasuredValueType MeasuredValueType { get; set; }
        public bool UncertaintyVaryOnInfluenceQuantity { get; set; }
        /// <summary>
        /// Influence type and influence source are nullable enums, so either may be left unset.
        /// </summary>
        public InfluenceType? InfluenceType { get; set; }
        public int? InfluenceQuantityId { get; set; }
        public int? InfluenceUnitsId { get; set; }
        public string InfluenceList { get; set; }
        public bool IsInfluenceQuantityKnown { get; set; }
        public double Divisor { get; set; }
        public int DegreesOfFreedom { get; set; } = 10;
        /// <summary>
        /// A non-nullable double with no initializer, so it starts at 0, unlike the budget's
        /// nullable decimal that defaults to 95.45.
        /// </summary>
        public double Confidence { get; set; }
        public InfluenceQuantitySource? InfluenceQuantitySource { get; set; }
        public string InfluenceQuantitySourceName { get; set; }
        public string EvaluationFormula { get; set; }
        public string ExclusionCondition { get; set; }

        public DateTime CreatedOnUtc { get; set; }
        public DateTime UpdatedOnUtc { get; set; }

        public virtual UncertaintyBudget UncertaintyBudget { get; set; }
        public virtual Parameter InfluenceUnits { get; set; }
        /// <summary>
        /// InfluenceQuantity points to a ToolType while InfluenceUnits points to a Parameter; each
        /// matches its id field by name.
        /// </summary>
        public virtual ToolType InfluenceQuantity { get; set; }
        public virtual ICollection<UncertaintyValue> UncertaintyValues { get; set; }

        public string GetMetadata() => string.Format("{0}|{1}", this.ComponentName, this.UncertaintyBudgetId);
    }
}
