namespace Sydabex.Mobile.Synchronization.Domain.Models.Sites
{
    using System;
    using System.Collections.Generic;

    using Sydabex.Core.Entity;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Mobile.Synchronization.Domain.Models.Products;

    /// <summary>
    /// One contribution to an uncertainty budget, linked through UncertaintyBudgetId and ordered by
    /// DisplayOrder. The defaults mean a new component is a Type B contribution at one sigma, with
    /// a sensitivity coefficient of 1.0 and 10 degrees of freedom, unless those values are set.
    /// Divisor and Confidence have no initializer, so they start at 0; any code that divides by
    /// Divisor has to deal with that zero. Influence fields are nullable and only relevant when
    /// UncertaintyVaryOnInfluenceQuantity is set. EvaluationFormula and ExclusionCondition are
    /// stored as plain strings, and nothing here parses or checks them.
    /// </summary>
    public class UncertaintyComponent : BaseEntity
    {
        /// <summary>
        /// Gets or sets the Budget ID
        /// </summary>
        public int UncertaintyBudgetId { get; set; }
        
        /// <summary>
        /// Gets or sets the Component Name
        /// </summary>
        public string ComponentName { get; set; }

        /// <summary>
        /// Gets or sets the Comment
        /// </summary>
        public string ComponentComments { get; set; }

        /// <summary>
        /// Gets or sets the Distribution method
        /// </summary>
        public ProbabilityDistribution ProbabilityDistribution { get; set; }
        
        /// <summary>
        /// Gets or sets the Display Order
        /// </summary>
        public int DisplayOrder { get; set; }

        /// <summary>
        /// Gets or sets whether this component varies on Measured value such as Agilent reading
        /// </summary>
        public bool UncertaintyVaryOnMeasuredValue { get; set; }

        /// <summary>
        /// Gets or sets HowMeasured
        /// </summary>
        public MeasuredValueType MeasuredValueType { get; set; }

        /// <summary>
        /// Gets or sets whether this component varies on an influence quantity such as ambient temperature
        /// </summary>
        public bool UncertaintyVaryOnInfluenceQuantity { get; set; }

        /// <summary>
        /// Gets or sets InfluenceType
        /// </summary>
        public InfluenceType? InfluenceType { get; set; }

        /// <summary>
        /// Gets or sets Influence Type such as Ambient temperature, Self Heating, etc
        /// </summary>
        public int? InfluenceQuantityId { get; set; }

        /// <summary>
        /// Gets or sets InfluenceUnitsId
        /// </summary>
        public int? InfluenceUnitsId { get; set; }

        /// <summary>
        /// Gets or sets Influence List
        /// </summary>
        public string InfluenceList { get; set; }

        /// <summary>
        /// Gets or sets Easy to use name that represents this components function definition
        /// </summary>
        public string EvaluationFormula { get; set; }

        /// <summary>
        /// Gets or sets ExclusionCondition
        /// </summary>
        public string ExclusionCondition { get; set; }

        /// <summary>
        /// Gets or sets whether Influence Quantity value is known when performing the budget operation
        /// </summary>
        public bool IsInfluenceQuantityKnown { get; set; }

        /// <summary>
        /// Gets or sets InfluenceQuantitySource
        /// </summary>
        public InfluenceQuantitySource? InfluenceQuantitySource { get; set; }

        /// <summary>
        /// Gets or sets Source Name
        /// </summary>
        public string InfluenceQuantitySourceName { get; set; }

        /// <summary>
        /// Gets or sets the sensitivity coefficient
        /// </summary>
        public double SensitivityCoefficient { get; set; } = 1.0;

        /// <summary>
        /// Gets or sets the Uncertainty Representation
        /// </summary>
        public UncertaintyRepresentation UncertaintyRepresentation { get; set; } = UncertaintyRepresentation.OneSigma;

        /// <summary>
        /// Gets or sets the Divisor Factor
        /// </summary>
        public double Divisor { get; set; }

        /// <summary>
        /// Gets or sets the Confidence Level
        /// </summary>
        public double Confidence { get; set; }

        /// <summary>
        /// Gets or sets the Evaluation Type
        /// </summary>
        public EvaluationType EvaluationType { get; set; } = EvaluationType.TypeB;

        /// <summary>
        /// Gets or sets the Degrees Of Freedom 
        /// </summary>
        public int DegreesOfFreedom { get; set; } = 10;
    }
}
