/*
 * Checks date-time checklist values with the same rules as the date checklist validator. Any
 * pattern is accepted, a blank value passes, and otherwise the value must parse as a DateTime
 * under the invariant culture.
 */
using System;
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public class DateTimeChecklistFieldValidator : ChecklistFieldValidatorBase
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

            // A date without a time part also passes this parse. Only the error message differs
            // from the date checklist check.
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var _)
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(Resources.ChecklistField_Validation_InvalidDateTime);
        }

        #endregion
    }
}
