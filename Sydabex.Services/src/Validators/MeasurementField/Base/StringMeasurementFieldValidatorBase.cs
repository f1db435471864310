/*
 * Shared logic for text-like measurement fields whose pattern, when set, is a maximum length.
 * Checked alone, the pattern must be a positive integer. A value is checked in this order: the
 * required rule first, then a pass when the pattern or value is blank, then a skip when the
 * pattern does not parse, and finally the trimmed length must not exceed the pattern.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;

namespace Sydabex.Services.Validators.MeasurementField.Base
{
    public abstract class StringMeasurementFieldValidatorBase : MeasurementFieldValidatorBase
    {
        #region Constructors

        protected StringMeasurementFieldValidatorBase(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion

        #region Overrides

        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (!int.TryParse(pattern, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeInteger);
            }

            return parsedValue <= 0
                ? ValidationResult.Invalid(Resources.MeasurementField_Validation_ValidValueHasToBeAboveZero)
                : ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            // This runs before the blank shortcut below, which would otherwise let an empty
            // required value pass.
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_StringIsRequired);
            }

            if (pattern.IsNullOrWhiteSpace() || value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (!int.TryParse(pattern, NumberStyles.Any, CultureInfo.InvariantCulture, out var intPattern))
            {
                return ValidationResult.Valid();
            }


            // With pattern 10, an 11-character value fails and the message shows 10. A pattern of
            // 0 or below fails every non-blank value.
            return value.Length > intPattern
                ? ValidationResult.Invalid(string.Format(
                    Resources.MeasurementField_Validation_StringLengthDoesNotMatchTheValidValue,
                    intPattern))
                : ValidationResult.Valid();
        }

        #endregion
    }
}
