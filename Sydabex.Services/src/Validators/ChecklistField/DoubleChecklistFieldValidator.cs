/*
 * Validates decimal checklist values against an optional range pattern. With no pattern, a
 * non-blank value only has to parse as a double. With a pattern, the value must parse and the
 * pattern must give a range. An IsEquals range limits decimal places; any other range must contain
 * the number.
 */
using System.Globalization;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Localization.Properties;
using Sydabex.Services.Validators.ChecklistField.Base;

namespace Sydabex.Services.Validators.ChecklistField
{
    public sealed class DoubleChecklistFieldValidator : NumericChecklistFieldValidatorBase<double>
    {
        #region Overrides

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (pattern.IsNullOrWhiteSpace() && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace() && value.IsNotNullOrWhiteSpace())
            {
                if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out _))
                {
                    return ValidationResult.Invalid(Resources.ChecklistField_Validation_ParameterHasToBeNumber);
                }

                return ValidationResult.Valid();
            }

            // From here the pattern is non-blank, so a blank value fails this parse and is
            // rejected rather than skipped.
            if (!double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var parsedValue))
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
                    // The raw trimmed string is counted, not parsedValue. With Min 2, a reported
                    // count of 3 fails and a count of 2 passes, and ContainsValue is not
                    // consulted.
                    var isDecimalCountValid = DoubleUtil.GetDecimalPointPlacesCount(value) <= range.Value.Min;
                    return isDecimalCountValid
                        ? ValidationResult.Valid()
                        : ValidationResult.Invalid(string.Format(
                            Resources.ChecklistField_Validation_ValueMustBeWithNoMoreThan,
                            pattern));
                }
            }

            // Reached when the range is not IsValid or not IsEquals. A range that is not IsValid
            // gets the out-of-range message, not the invalid-range one.
            return !range.Value.IsValid() || !range.Value.ContainsValue(parsedValue)
                ? ValidationResult.Invalid(string.Format(
                    Resources.ChecklistField_Validation_NumberIsOutOfValidRange,
                    pattern))
                : ValidationResult.Valid();
        }

        #endregion
    }
}
