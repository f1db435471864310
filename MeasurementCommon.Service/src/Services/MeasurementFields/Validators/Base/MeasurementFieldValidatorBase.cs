/*
 * Base for the field validators: the public entry points trim the value and pattern, then hand
 * them to the type-specific abstract overloads, with the required flag fixed at construction.
 */
using Sydabex.Core.Lib.Validators;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators.Base
{
    public abstract class MeasurementFieldValidatorBase : ValidatorBase
    {
        public ValidationResult ValidateValue(string value, string pattern)
        {
            return Validate(value?.Trim(), pattern?.Trim());
        }

        public ValidationResult ValidatePattern(string pattern)
        {
            return Validate(pattern?.Trim());
        }

        /// <summary>
        /// Re-declares the inherited single-argument check as abstract, so each field type must
        /// supply its own pattern rule.
        /// </summary>
        protected abstract override ValidationResult Validate(string pattern);

        protected abstract ValidationResult Validate(string value, string pattern);

        protected bool RequiredValue { get; set; }

        protected MeasurementFieldValidatorBase(bool requiredValue)
        {
            RequiredValue = requiredValue;
        }



    }
}
