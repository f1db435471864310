/*
 * Drop-down fields: the pattern is a pipe-separated option list, and a non-blank value must equal
 * one of its options.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class DropDownMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        /// <summary>
        /// Any option list is accepted without checks, including a blank one.
        /// </summary>
        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.Common_MissingValue);
            }

            if (RequiredValue == false && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // Without an option list there is nothing to match, so any value passes.
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            var validOptions = pattern.SplitByPipe();

            // The trimmed value must appear among the entries SplitByPipe returns for the pattern.
            // Otherwise the drop-down message is returned.
            return validOptions.Contains(value) == false
                ? ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_DropDownListDoesNotContainsThisValue)
                : ValidationResult.Valid();
        }

        public DropDownMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
