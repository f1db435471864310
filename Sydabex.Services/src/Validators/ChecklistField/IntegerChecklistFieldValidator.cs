/*
 * Validates integer checklist values and patterns. With no pattern, a value only has to parse as
 * an int. With a pattern, the value must parse, the pattern must give a range, and the number must
 * lie within it. An IsEquals range instead caps the value's character count, and pattern
 * validation keeps that cap within the digits of int.MaxValue.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public sealed class IntegerChecklistFieldValidator : NumericChecklistFieldValidatorBase<int>
    {
        /// <summary>
        /// Ten, the length of "2147483647".
        /// </summary>
        private readonly int _intMaxLenght = int.MaxValue.ToString().Length;

        #region Overrides

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (pattern.IsNullOrWhiteSpace() && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNotNullOrWhiteSpace())
            {
                // NumberStyles.Any allows group separators, so "1,000" parses as 1000 under the
                // invariant culture.
                if (!int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                {
                    return ValidationResult.Invalid(Resources.ChecklistField_Validation_ParameterHasToBeNumber);
                }

                return ValidationResult.Valid();
            }

            if (!int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
            {
                return ValidationResult.Invalid(Resources.ChecklistField_Validation_ParameterHasToBeNumber);
            }

            var range = GetPatternRange(pattern);

            if (!range.HasValue)
            {
                return ValidationResult.Invalid(Resources.ChecklistField_Validation_InvalidRange);
            }

            if (range.Value.IsValid())
            {
                if (range.Value.IsEquals())
                {
                    // Counts the characters of the parsed number, so a minus sign counts and
                    // leading zeros do not. With Min 3, "0042" becomes "42" and passes, while
                    // "-123" has 4 characters and fails.
                    var isDecimalCountValid = range.Value.Min >= parsedValue.ToString().Length;
                    return isDecimalCountValid
                        ? ValidationResult.Valid()
                        : ValidationResult.Invalid(string.Format(
                            Resources.ChecklistField_Validation_ValueMustBeOf,
                            pattern));
                }
            }

            return !range.Value.IsValid() || !range.Value.ContainsValue(parsedValue)
                ? ValidationResult.Invalid(string.Format(
                    Resources.ChecklistField_Validation_NumberIsOutOfValidRange,
                    pattern))
                : ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string pattern)
        {
            pattern = pattern?.Trim();

            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // The base check first rejects patterns that do not parse or whose range is not
            // IsValid, so the steps below only add limits to a pattern that has already passed.
            var validate = base.Validate(pattern);

            if (!validate.Success)
            {
                return validate;
            }

            var range = GetPatternRange(pattern);


            if (!range.HasValue) return validate;

            if (!range.Value.IsEquals()) return validate;
            // Compares Max with 10. For example, an IsEquals range with Max 12 is rejected, and
            // the message is formatted with 10.
            if (range.Value.Max <= _intMaxLenght)
            {
                return validate;
            }

            return ValidationResult.Invalid(
                string.Format(Resources.ChecklistField_Validation_ValueMustBeOf, _intMaxLenght));
        }

        #endregion
    }
}
