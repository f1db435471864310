/*
 * Boolean fields have no pattern rules. A value is checked only for being present when required
 * and for parsing as a boolean.
 */
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using System;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class BooleanMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        /// <summary>
        /// Any pattern is accepted, even blank or arbitrary text, because boolean fields ignore it.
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

            // A null, empty or whitespace-only value that is not required counts as "no value".
            if (value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // Boolean.TryParse accepts "true" or "false" in any letter case, so "TRUE" passes
            // while "1" or "yes" fail.
            var isBooleanValue = Boolean.TryParse(value, out var resultBoolean);

            if (isBooleanValue == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidValue);
            }

            return ValidationResult.Valid();
        }

        public BooleanMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }
    }
}
