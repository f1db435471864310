/*
 * Checks date checklist values. Patterns are never rejected and a blank value passes. A non-blank
 * value must parse as a DateTime under the invariant culture.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public sealed class DateChecklistFieldValidator : ChecklistFieldValidatorBase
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

            // The invariant culture keeps the accepted formats independent of the machine's
            // regional settings. A value that carries a time of day also parses here.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _)
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(Resources.ChecklistField_Validation_InvalidDate);
        }

        #endregion
    }
}
