/*
 * Date fields have no pattern rules of their own. A value is checked against the required flag
 * and, only when a pattern is also present, parsed as a date.
 */
using System;
using System.Globalization;
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class DateMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_DateIsRequired);
            }

            // A blank pattern skips parsing entirely, so with no pattern any non-blank text such
            // as "abc" is accepted.
            if (pattern.IsNullOrWhiteSpace() || value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // Parsing uses the invariant culture, so day and month order follow invariant rules
            // rather than the server's locale.
            var isDate = DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var resultDate);

            if (isDate == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidDate);
            }

            return ValidationResult.Valid();
        }

        public DateMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
