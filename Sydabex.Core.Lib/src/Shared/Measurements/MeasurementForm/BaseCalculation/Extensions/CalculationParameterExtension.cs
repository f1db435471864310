namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions
{
    using Sydabex.Core.Lib.Enums;

    public static class CalculationParameterExtension
    {
        /// <summary>
        /// True for value types that a formula gets as text; numbers and check boxes are
        /// passed as numbers.
        /// </summary>
        public static bool IsText(this CustomFieldType valueType)
        {
            return valueType != CustomFieldType.NumericWhole
                && valueType != CustomFieldType.NumericDecimal
                && valueType != CustomFieldType.Checkbox;
        }

        /// <summary>
        /// True for a formula that has any text.
        /// </summary>
        public static bool IsText(this string formula)
        {
            return !string.IsNullOrWhiteSpace(formula);
        }
    }
}
