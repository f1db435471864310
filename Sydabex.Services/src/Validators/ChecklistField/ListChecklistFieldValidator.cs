/*
 * Validates list checklist fields, whose pattern holds the allowed options split by SplitByPipe. A
 * pattern checked on its own must not be blank. When a pattern is set, a value must be one of its
 * options.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public sealed class ListChecklistFieldValidator : ChecklistFieldValidatorBase
    {
        protected override ValidationResult Validate(string pattern)
        {
            return pattern.IsNullOrWhiteSpace()
                ? ValidationResult.Invalid(Resources.ChecklistField_Validation_ListMustContainParameters)
                : ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // A blank value gets no exemption here: trimmed to empty, or null, it passes only if
            // the split options contain it.
            return pattern.SplitByPipe().Contains(value)
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(Resources.ChecklistField_Validation_DropDownListDoesNotContainsThisValue);
        }
    }
}
