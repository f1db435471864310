/*
 * Integer fields follow the double rules with Int32 values. The pattern is an optional range and
 * the value an optional whole number, and the branches depend on which of the two is present.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using System;
using System.Globalization;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class IntegerMeasurementFieldValidator : NumericMeasurementFieldValidatorBase<int>
    {
        protected override ValidationResult Validate(string value, string pattern)
        {
            // A blank required value fails before the pattern is looked at.
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_NumberIsRequired);
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // With no range, the value only needs to parse. "3000000000" overflows Int32 and is
            // reported as not a number.
            if (pattern.IsNullOrWhiteSpace() && value.IsNotNullOrWhiteSpace())
            {
                var isNumeric = Int32.TryParse(
                    value,
                    NumberStyles.Any,
                    CultureInfo.InvariantCulture,
                    out _);

                if (isNumeric == false)
                {
                    return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_ValidValueHasToBeNumber);
                }

                return ValidationResult.Valid();
            }

            // A blank optional value still has its range checked, so a bad pattern fails even with
            // no value. Here an unreadable range and one failing IsValid both give the
            // invalid-range message.
            if (value.IsNullOrWhiteSpace() && pattern.IsNotNullOrWhiteSpace())
            {
                var range = GetPatternRange(pattern);

                if (range == null)
                {
                    return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
                }

                if (range.Value.IsValid() == false)
                {
                    return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
                }

                return ValidationResult.Valid();
            }

            // NumberStyles.Any permits signs, surrounding whitespace and group separators, so
            // "1,000" parses to 1000 under the invariant culture.
            var isInteger = Int32.TryParse(
                value,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out var resultInteger);

            if (isInteger == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_ValidValueHasToBeNumber);
            }

            var rangeInteger = GetPatternRange(pattern);

            if (rangeInteger == null)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
            }

            // The whole number must lie inside a valid range according to ContainsValue. The raw
            // pattern is placed in the out-of-range message.
            if (rangeInteger.Value.IsValid() == false || rangeInteger.Value.ContainsValue(resultInteger) == false)
            {
                return ValidationResult.Invalid(string.Format(Resources.Message.MeasurementField_Validation_NumberIsOutOfValidRange, pattern));
            }

            return ValidationResult.Valid();
        }

        public IntegerMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
