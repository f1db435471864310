/*
 * Validates integer measurement values in the same order as the decimal measurement check, but
 * with int.TryParse. After the required rule, both blank passes, a value alone must parse as an
 * int, and a pattern alone must give an IsValid range. Otherwise the parsed value must lie inside
 * the range.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class IntegerMeasurementFieldValidator : NumericMeasurementFieldValidatorBase<int>
    {
        #region Constructors

        public IntegerMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_NumberIsRequired);
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNotNullOrWhiteSpace())
            {
                // NumberStyles.Any accepts group separators, so "1,000" passes. A value beyond the
                // int range fails to parse and is reported as not a number.
                if (!int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                {
                    return ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeNumber);
                }

                return ValidationResult.Valid();
            }

            if (value.IsNullOrWhiteSpace() && pattern.IsNotNullOrWhiteSpace())
            {
                var validRange = GetPatternRange(pattern);

                if (!validRange.HasValue)
                {
                    return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
                }

                // A range that parses but is not IsValid gets the invalid-range message here,
                // where the decimal measurement check reports out-of-range.
                return validRange.Value.IsValid()
                    ? ValidationResult.Valid()
                    : ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
            }


            if (!int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeNumber);
            }

            var range = GetPatternRange(pattern);


            if (!range.HasValue)
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
            }

            // Example: if ContainsValue returns false for 15, the value "15" fails and the message
            // is formatted with the raw pattern text.
            return !range.Value.IsValid() || !range.Value.ContainsValue(parsedValue)
                ? ValidationResult.Invalid(string.Format(
                    Resources.MeasurementField_Validation_NumberIsOutOfValidRange,
                    pattern))
                : ValidationResult.Valid();
        }
    }
}
