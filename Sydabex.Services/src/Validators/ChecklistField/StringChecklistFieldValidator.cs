/*
 * Validates string checklist fields whose pattern, when given, is a maximum length. Checked alone,
 * the pattern must be a positive integer. A non-blank value may not be longer than the pattern.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public class StringChecklistFieldValidator : ChecklistFieldValidatorBase
    {
        #region Overrides

        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (!int.TryParse(pattern, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                return ValidationResult.Invalid(Resources.ChecklistField_Validation_ParameterHasToBeInteger);
            }

            return parsedValue <= 0
                ? ValidationResult.Invalid(Resources.ChecklistField_Validation_ParameterHasToBeAboveZero)
                : ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (pattern.IsNullOrWhiteSpace() || value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // An unparsable pattern does not fail the value; rejecting that pattern is left to
            // ValidatePattern.
            if (!int.TryParse(pattern, NumberStyles.Any, CultureInfo.InvariantCulture, out var intPattern))
            {
                return ValidationResult.Valid();
            }


            // Length is measured after ValidateValue trims, so "  abc  " counts as 3. With pattern
            // 5, a 6-character value fails. A pattern of 0 or below fails every non-blank value.
            return value.Length > intPattern
                ? ValidationResult.Invalid(
                    string.Format(Resources.ChecklistField_Validation_StringLengthDoesNotMatchTheParameter, intPattern))
                : ValidationResult.Valid();
        }

        #endregion
    }
}
