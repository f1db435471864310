/*
 * Validates drop-down measurement values against a pattern of options split by SplitByPipe. A
 * missing value fails only when the field is required, and every pattern passes when checked on
 * its own. A present value must match one of the options unless the pattern is blank.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class DropDownMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        #region Constructors

        public DropDownMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        #endregion

        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Common_MissingValue);
            }

            // An optional field with a blank value passes before the options are consulted, so an
            // empty choice is never matched against the list.
            if (!RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            return pattern.SplitByPipe().Contains(value)
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(Resources.MeasurementField_Validation_DropDownListDoesNotContainsThisValue);
        }
    }
}
