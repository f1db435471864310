using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;
using System.Collections.Generic;

namespace Sydabex.Entities.Sites
{
    /// <summary>
    /// Represents a measurement uncertainty component in the system.
    /// Uncertainty components are the individual elements that contribute to the total measurement uncertainty.
    /// </summary>
    public class UncertaintyComponent : BaseEntity
    {
        /// <summary>
        /// Gets or sets the unique identifier for the uncertainty budget this component belongs to.
        /// </summary>
        public int UncertaintyBudgetId { get; set; }

        /// <summary>
        /// Gets or sets the name of the uncertainty component.
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the sensitivity coefficient multiplier for this component.
        /// </summary>
        public double SensitivityCoefficient { get; set; } = 1.0;

        /// <summary>
        /// Gets or sets the comments for this uncertainty component.
        /// </summary>
        public string ComponentComments { get; set; }

        /// <summary>
        /// Gets or sets the unit of measurement for uncertainty value.
        /// </summary>
        public UncertaintyRepresentation UncertaintyRepresentation { get; set; } = UncertaintyRepresentation.AbsolutePercent;

        /// <summary>
        /// Gets or sets the probability distribution of the uncertainty component.
        /// </summary>
        public ProbabilityDistribution ProbabilityDistribution { get; set; }

        /// <summary>
        /// Gets or sets the type of evaluation for calculating the uncertainty component.
        /// </summary>
        public EvaluationType EvaluationType { get; set; } = EvaluationType.DirectNumericEntry;

        /// <summary>
        /// Gets or sets the divisor used to calculate the standard deviation from the uncertainty value based on the probability distribution.
        /// </summary>
        public double Divisor { get; set; }

        /// <summary>
        /// Gets or sets the confidence level associated with the probability distribution calculation.
        /// </summary>
        public double Confidence { get; set; }

        /// <summary>
        /// Gets or sets the degrees of freedom for the evaluation.
        /// </summary>
        /// <remarks>
        /// This value is required when Probability Distribution is a Multiplier Set or Uncertainty Multiplier Set.
        /// Maps to UNCERTAINTY_COMPONENT.DEGREES_OF_FREEDOM in legacy system.
        /// </remarks>
        public int DegreesOfFreedom { get; set; } = 10;

        /// <summary>
        /// Gets or sets the display order for this uncertainty component.
        /// </summary>
        /// <remarks>
        /// Used for sorting components in the display and calculations.
        /// </remarks>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the uncertainty varies based on measured value.
        /// </summary>
        /// <remarks>
        /// When true, the uncertainty value depends on the magnitude of the measurement.
        /// Maps to UNCERTAINTY_COMPONENT.RANGE in legacy system.
        /// </remarks>
        public bool UncertaintyVaryOnMeasuredValue { get; set; }

        /// <summary>
        /// Gets or sets the type of value being measured (Relative or Absolute).
        /// </summary>
        /// <remarks>
        /// Determines how measured values are compared when selecting uncertainty values from multipoint ranges.
        /// Maps to UNCERTAINTY_COMPONENT.MEASURED_VALUE_TYPE in legacy system.
        /// </remarks>
        public MeasuredValueType MeasuredValueType { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the uncertainty varies based on an influence quantity.
        /// </summary>
        public bool UncertaintyVaryOnInfluenceQuantity { get; set; }

        /// <summary>
        /// Gets or sets the type of influence quantities used (None, AutoRange, List).
        /// </summary>
        /// <remarks>
        /// Used when UncertaintyVaryOnInfluenceQuantity is true.
        /// Maps to UNCERTAINTY_COMPONENT.MEASURED_INFLUENCE_QUANTITIES_TYPE in legacy system.
        /// </remarks>
        public InfluenceType? InfluenceType { get; set; }

        /// <summary>
        /// Gets or sets the influence quantity ID.
        /// </summary>
        /// <remarks>
        /// References the TOOL_TYPE entity which defines the types of influence quantities.
        /// Maps to UNCERTAINTY_COMPONENT.INFLUENCE_QUANTITY_ID in legacy system.
        /// </remarks>
        public int? InfluenceQuantityId { get; set; }

        /// <summary>
        /// Gets or sets the influence units ID.
        /// </summary>
        /// <remarks>
        /// References the PARAMETER entity which defines the units for influence list values.
        /// Maps to UNCERTAINTY_COMPONENT.INFLUENCE_UNITS_ID in legacy system.
        /// </remarks>
        public int? InfluenceUnitsId { get; set; }

        /// <summary>
        /// Gets or sets the influence list.
        /// </summary>
        /// <remarks>
        /// Dash-delimited string of influence values (e.g., "100-500-1000-5000").
        /// Maps to UNCERTAINTY_COMPONENT.INFLUENCE_LIST in legacy system.
        /// </remarks>
        public string InfluenceList { get; set; }

        /// <summary>
        /// Gets or sets the evaluation formula using variables PL, PH, U, and CMC.
        /// </summary>
        public string EvaluationFormula { get; set; }

        /// <summary>
        /// Gets or sets the exclusion condition that determines when the uncertainty component is not included in calculations.
        /// </summary>
        public string ExclusionCondition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the influence quantity is known.
        /// </summary>
        /// <remarks>
        /// When true, the user knows the specific influence quantity.
        /// When false, the influence quantity source is unknown.
        /// Maps to UNCERTAINTY_COMPONENT.INFLUENCE_QUANTITY_KNOWN in legacy system.
        /// </remarks>
        public bool IsInfluenceQuantityKnown { get; set; }

        /// <summary>
        /// Gets or sets the influence quantity source.
        /// </summary>
        /// <remarks>
        /// The source of the influence quantity data (Test, Certificate, etc.).
        /// Maps to UNCERTAINTY_COMPONENT.INFLUENCE_QUANTITY_SOURCE in legacy system.
        /// </remarks>
        public InfluenceQuantitySource? InfluenceQuantitySource { get; set; }

        /// <summary>
        /// Gets or sets the source name for the influence quantity.
        /// </summary>
        public string InfluenceQuantitySourceName { get; set; }

        // Navigation properties

        /// <summary>
        /// Gets or sets the uncertainty budget this component belongs to.
        /// </summary>
        public virtual UncertaintyBudget UncertaintyBudget { get; set; }

        /// <summary>
        /// Gets or sets the influence units parameter for this uncertainty component.
        /// </summary>
        public virtual Parameter InfluenceUnits { get; set; }

        /// <summary>
        /// Gets or sets the influence quantity tool type for this uncertainty component.
        /// </summary>
        public virtual ToolType InfluenceQuantity { get; set; }

        /// <summary>
        /// Gets or sets the collection of uncertainty values for this component.
        /// </summary>
        public virtual ICollection<UncertaintyValue> UncertaintyValues { get; set; }
    }
}
