/*
 * Shared pattern check for numeric checklist validators. A blank pattern means no restriction. Any
 * other pattern must parse into a range of T that reports IsValid.
 */
using System;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;
using Sydabex.Localization.Properties;

namespace Sydabex.Services.Validators.ChecklistField.Base
{
    public abstract class NumericChecklistFieldValidatorBase<T> : ChecklistFieldValidatorBase
        where T : struct, IComparable<T>
    {
        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            var range = GetPatternRange(pattern);

            if (!range.HasValue || !range.Value.IsValid())
            {
                return ValidationResult.Invalid(Resources.ChecklistField_Validation_InvalidRange);
            }

            return ValidationResult.Valid();
        }

        /// <summary>
        /// Builds a new parser on every call, so each caller parses the text again. Callers treat a
        /// null result as an unparsable pattern.
        /// </summary>
        protected Range<T>? GetPatternRange(string pattern)
        {
            return new RangeParser<T>(pattern).Parse();
        }
    }
}
