/*
 * String-type field rules, where the pattern is an optional maximum length. As a pattern it must
 * be a positive integer, and a value longer than it is rejected. The required flag only demands a
 * non-blank value.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators.Base
{
    public abstract class StringMeasurementFieldValidatorBase : MeasurementFieldValidatorBase
    {
        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // NumberStyles.Any with the invariant culture allows signs and thousands separators,
            // so "1,000" reads as 1000. "0" and "-5" parse, but the check below rejects them as
            // not above zero.
            var isInteger = int.TryParse(
                pattern,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out var result);

            if (isInteger == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_ValidValueHasToBeInteger);
            }

            if (result <= 0)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_ValidValueHasToBeAboveZero);
            }

            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_StringIsRequired);
            }

            // With no length limit or no value there is nothing to compare, so a blank optional
            // value passes here.
            if (pattern.IsNullOrWhiteSpace() || value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            var isInteger = int.TryParse(
                pattern,
                NumberStyles.Any,
                CultureInfo.InvariantCulture,
                out var result);

            // Unlike pattern validation, a non-integer pattern here leaves the value unchecked
            // instead of failing.
            if (isInteger == false)
            {
                return ValidationResult.Valid();
            }
            else
            {
                // Length counts the UTF-16 characters of the trimmed value. With pattern "5",
                // "abcdef" (6) fails and "abcde" passes.
                if (value.Length > result)
                {
                    return ValidationResult.Invalid(string.Format(Resources.Message.MeasurementField_Validation_StringLengthDoesNotMatchTheValidValue, result));
                }
            }

            return ValidationResult.Valid();

        }

        protected StringMeasurementFieldValidatorBase(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
