namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions
{
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

    public static class MeasurementConversionRuleExtension
    {
        /// <summary>
        /// True when the rule rounds its result itself (any rounding type but None).
        /// </summary>
        public static bool RoundingApplied(this MeasurementConversionRule rule)
        {
            return rule?.RoundingType != null && rule.RoundingType != RoundingType.None;
        }
    }
}
