/*
 * Accepts a measurement field value only when bool.TryParse can read it, and rejects a blank value
 * only when the field is required. The pattern-only check always passes.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.MeasurementField.Base;

namespace Sydabex.Services.Validators.MeasurementField
{
    public sealed class BooleanMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        public BooleanMeasurementFieldValidator(bool requiredValue)
            : base(requiredValue)
        {
        }
        
        protected override ValidationResult Validate(string pattern)
        {
            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            // A required field with a null or whitespace value fails with the generic
            // missing-value message before any parsing.
            if (RequiredValue && value.IsNullOrWhiteSpace())
                return ValidationResult.Invalid(Resources.Common_MissingValue);

            // A null or blank value is allowed when the field is optional.
            if (value.IsNullOrWhiteSpace())
                return ValidationResult.Valid();
            
            // The parsed value is discarded because only parseability matters. The parse ignores
            // case, so "TRUE" passes, while "1" or "yes" fail with the invalid-value message.
            if (!bool.TryParse(value, out bool result))
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidValue);

            return ValidationResult.Valid();
        }
    }
}
