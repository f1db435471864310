/*
 * Double fields: the pattern is an optional range and the value an optional number. Validation
 * branches on which of the two is present. A missing pattern only requires a parsable number, a
 * missing value only requires a readable range, and when both are present the number must lie
 * inside a valid range.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using System;
using System.Globalization;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class DoubleMeasurementFieldValidator : NumericMeasurementFieldValidatorBase<double>
    {
        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_NumberIsRequired);
            }

            // Order matters: the required check above has already ruled out a blank required
            // value, so reaching the branches below with a blank value means the value is
            // optional.
            if (pattern.IsNullOrWhiteSpace() && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNotNullOrWhiteSpace())
            {
                // NumberStyles.Any with the invariant culture reads "1,234.5" as 1234.5, because a
                // comma is a group separator, not a decimal mark.
                var isNumeric = Double.TryParse(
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

            if (value.IsNullOrWhiteSpace() && pattern.IsNotNullOrWhiteSpace())
            {
                var range = GetPatternRange(pattern);

                if (range == null)
                {
                    return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
                }

                // A range that parses but is invalid gets the out-of-range message with the raw
                // pattern text. An unreadable range gets the invalid-range message.
                if (range.Value.IsValid() == false)
                {
                    return ValidationResult.Invalid(string.Format(Resources.Message.MeasurementField_Validation_NumberIsOutOfValidRange, pattern));
                }

                return ValidationResult.Valid();
            }

            var isDouble = Double.TryParse(
                value,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out var resultDouble);

            if (isDouble == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_ValidValueHasToBeNumber);
            }

            var rangeDouble = GetPatternRange(pattern);

            if (rangeDouble == null)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
            }

            // Both value and pattern are present here. The number must fall inside the range
            // according to ContainsValue, and an invalid range fails whatever the number is.
            if (rangeDouble.Value.IsValid() == false || rangeDouble.Value.ContainsValue(resultDouble) == false)
            {
                return ValidationResult.Invalid(string.Format(Resources.Message.MeasurementField_Validation_NumberIsOutOfValidRange, pattern));
            }

            return ValidationResult.Valid();
        }

        public DoubleMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
