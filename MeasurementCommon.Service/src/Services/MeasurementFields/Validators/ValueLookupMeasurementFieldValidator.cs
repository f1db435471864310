/*
 * Value-lookup fields: the pattern is a pipe-separated list of text=value pairs. Pattern
 * validation demands a non-empty list in which every item has exactly one equals sign, non-blank
 * text and value, and no repeated values or texts. Value validation asks CustomFieldUtil whether
 * the value belongs to the pattern.
 */
using System.Linq;
using MeasurementCommon.Service.Services.MeasurementFields.Validators.Base;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators
{
    public sealed class ValueLookupMeasurementFieldValidator : MeasurementFieldValidatorBase
    {
        protected override ValidationResult Validate(string pattern)
        {
            // Unlike the other field types, a blank lookup pattern is rejected as an empty list.
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListIsEmpty);
            }

            // Empty entries are dropped, so "|||" yields no items and is rejected as empty, while
            // "a=1||b=2" yields two.
            var patterns = pattern.Split(new[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);

            if(patterns.Length == 0)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListIsEmpty);
            }

            // An item with no '=' or more than one, such as "a" or "a=b=c", counts as lacking a
            // value, as does "a=" with a blank value.
            var hasItemWithoutValue = patterns.Any(item =>
            {
                var keyValue = item.Split('=');
                return keyValue.Length != 2 || keyValue[1].IsNullOrWhiteSpace();
            });

            if (hasItemWithoutValue)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListWithoutValue);
            }

            // This runs only after every item has exactly two parts, so it catches items like "=1"
            // that have blank text.
            var hasItemWithoutText = patterns.Any(item =>
            {
                var keyValue = item.Split('=');
                return keyValue.Length == 2 && keyValue[0].IsNullOrWhiteSpace();
            });

            if (hasItemWithoutText)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListWithoutText);
            }

            var valueItem = (from item in patterns
                             let keyValue = item.Split('=')
                             where keyValue.Length == 2
                             select keyValue[1]).Where(item => item.IsNotNullOrWhiteSpace()).ToArray();

            // Duplicates are compared with default ordinal string equality, so "a=1|b=1" fails,
            // but "X" and "x" count as different. Items are not trimmed individually, so "a=1|b=
            // 1" also passes.
            if (valueItem.Length != valueItem.Distinct().Count())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListHasDuplicateValues);
            }

            var textItem = (from item in patterns
                            let keyValue = item.Split('=')
                            where keyValue.Length == 2
                            select keyValue[0]).Where(item => item.IsNotNullOrWhiteSpace()).ToArray();

            if (textItem.Length != textItem.Distinct().Count())
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupListHasDuplicateText);
            }

            return ValidationResult.Valid();
        }

        protected override ValidationResult Validate(string value, string pattern)
        {
            if (RequiredValue && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Invalid(Resources.Message.Common_MissingValue);
            }

            if (RequiredValue == false && value.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            // Membership is decided by CustomFieldUtil.IsInLookupPattern. Blank values and
            // patterns were handled above, so this call only receives non-blank ones.
            if (CustomFieldUtil.IsInLookupPattern(value, pattern) == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_LookupDoesNotContainsThisValue);
            }

            return ValidationResult.Valid();
        }

        public ValueLookupMeasurementFieldValidator(bool requiredValue) : base(requiredValue)
        {

        }

    }
}
