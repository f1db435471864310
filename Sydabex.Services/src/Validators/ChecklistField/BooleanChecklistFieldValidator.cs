/*
 * Checks boolean checklist values. Every pattern is accepted and a blank value passes. Otherwise
 * the value must be text that bool.TryParse accepts, such as "true" or "False" in any letter case.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public sealed class BooleanChecklistFieldValidator : ChecklistFieldValidatorBase
    {
        #region Overrides

        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // Only whether parsing succeeds matters; the parsed result is discarded, so "false" is
            // as valid as "true".
            return bool.TryParse(value, out _)
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(Resources.ChecklistField_Validation_InvalidValue);
        }

        #endregion
    }
}
