/*
 * Accepts a date measurement field value when it can be parsed with the invariant culture, and
 * rejects a blank value only when the field is required. The pattern-only check always passes, and
 * the pattern is never used to read the value.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.MeasurementField.Base;
using System;
using System.Globalization;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class DateMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        public DateMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }

        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            // A required field with a blank value gets a date-specific required message rather
            // than the generic missing-value one.
            if (RequiredValue && value.IsNullOrWhiteSpace())
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_DateIsRequired);

            // A blank value passes when the field is optional, whether or not a pattern is set.
            if (value.IsNullOrWhiteSpace())
                return ValidationResult.Valid();

            // Parsing uses the invariant culture, so a slash-separated value is read month first
            // whatever the user's locale. The pattern argument plays no part, and the parsed
            // result is discarded.
            if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidDate);

            return ValidationResult.Valid();
        }
    }
}
