/*
 * Base for checklist field validators. Both public entry points trim their inputs and then call
 * the matching abstract overload, so subclasses never see leading or trailing whitespace but may
 * still receive null.
 */
using Sydabex.Core.Lib.Validators;

namespace Sydabex.Services.Validators.ChecklistField.Base
{
    public abstract class ChecklistFieldValidatorBase : ValidatorBase
    {
        public ValidationResult ValidateValue(string value, string pattern)
        {
            return Validate(value?.Trim(), pattern?.Trim());
        }

        public ValidationResult ValidatePattern(string pattern)
        {
            return Validate(pattern?.Trim());
        }

        protected abstract override ValidationResult Validate(string pattern);
        protected abstract ValidationResult Validate(string value, string pattern);
    }
}
