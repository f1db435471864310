/*
 * Validates decimal measurement values against an optional range pattern. After the required rule,
 * each mix of blank and non-blank value and pattern is handled in turn. Both blank passes. A value
 * alone must parse as a double. A pattern alone must give an IsValid range. With both, the range
 * must contain the parsed number.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class DoubleMeasurementFieldValidator : NumericMeasurementFieldValidatorBase<double>
    {
        #region Constructors

        public DoubleMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion

        protected override ValidationResult Validate(string value, string pattern)
        {
            // Checked first, so a required field with a blank value fails even when no pattern is
            // set.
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
                if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                {
                    return ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeNumber);
                }

                return ValidationResult.Valid();
            }

            // With no value to test, only the pattern is judged. A range that parses but is not
            // IsValid gets the out-of-range message with the pattern text, not the invalid-range
            // message.
            if (value.IsNullOrWhiteSpace() && pattern.IsNotNullOrWhiteSpace())
            {
                var validRange = GetPatternRange(pattern);

                if (!validRange.HasValue)
                {
                    return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
                }

                return validRange.Value.IsValid()
                    ? ValidationResult.Valid()
                    : ValidationResult.Invalid(string.Format(
                        Resources.MeasurementField_Validation_NumberIsOutOfValidRange,
                        pattern));
            }

            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeNumber);
            }

            var range = GetPatternRange(pattern);


            if (!range.HasValue)
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
            }


            // Both strings are non-blank here. An IsEquals range gets no decimal-place handling in
            // this class; it goes through ContainsValue like any other range.
            return !range.Value.IsValid() || !range.Value.ContainsValue(parsedValue)
                ? ValidationResult.Invalid(string.Format(
                    Resources.MeasurementField_Validation_NumberIsOutOfValidRange,
                    pattern))
                : ValidationResult.Valid();
        }
    }
}
