/*
 * Holds, without logic, the settings of one budget component that feeds parameters into the
 * uncertainty calculation: its formula and exclusion condition, the influence quantity it may vary
 * on, and the parameter and units it refers to.
 */
namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using System.Collections.Generic;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// A budget component whose value is not taken into the budget (DoNotConsider) and only supplies parameters to the calculation.
    /// </summary>
    public class UncertaintyComponentParameterView
    {
        public string ComponentName { get; set; }
        public string EvaluationFormula { get; set; }
        public string ExclusionCondition { get; set; }
        public bool UncertaintyVaryOnMeasuredValue { get; set; }
        public bool UncertaintyVaryOnInfluenceQuantity { get; set; }
        public string InfluenceQuantityParameterName { get; set; }
        public string InfluenceQuantityToolTypeName { get; set; }
        /// <summary>
        /// This property and InfluenceType below are nullable, so an unset source or type stays
        /// null instead of taking an enum default.
        /// </summary>
        public InfluenceQuantitySource? InfluenceQuantitySource { get; set; }
        public InfluenceType? InfluenceType { get; set; }
        public string InfluenceQuantitySourceName { get; set; }
        public bool IsInfluenceQuantityKnown { get; set; }
        public int ParameterId { get; set; }
        public string ParameterAbbreviation { get; set; }
        public int? InfluenceUnitsId { get; set; }
        public string InfluenceUnitsAbbreviation { get; set; }
        /// <summary>
        /// Not initialized here, so it is null until a caller assigns a list.
        /// </summary>
        public List<string> UncertaintyValuesParameterName { get; set; }
    }
}
