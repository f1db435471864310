/*
 * Base for measurement field validators. It stores the required flag from the constructor for
 * subclasses to check. Both public entry points trim their inputs before calling the matching
 * abstract overload, so overrides see no surrounding whitespace but may see null.
 */
using Sydabex.Core.Lib.Validators;

namespace Sydabex.Services.Validators.MeasurementField.Base
{
    public abstract class MeasurementFieldValidatorBase : ValidatorBase
    {
        #region Constructors

        protected MeasurementFieldValidatorBase(bool requiredValue)
        {
            RequiredValue = requiredValue;
        }

        #endregion

        #region Public methods

        public ValidationResult ValidateValue(string value, string pattern)
        {
            return Validate(value?.Trim(), pattern?.Trim());
        }

        public ValidationResult ValidatePattern(string pattern)
        {
            return Validate(pattern?.Trim());
        }

        #endregion

        protected bool RequiredValue { get; set; }
        protected abstract override ValidationResult Validate(string pattern);
        protected abstract ValidationResult Validate(string value, string pattern);
    }
}
