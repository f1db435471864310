/*
 * Shared pattern check for numeric measurement validators. A blank pattern is accepted, and any
 * other pattern must parse into a range of T that reports IsValid. The required flag plays no part
 * in this check; the constructor only passes it on to the base.
 */
using System;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;
using Sydabex.Localization.Properties;

namespace Sydabex.Services.Validators.MeasurementField.Base
{
    public abstract class NumericMeasurementFieldValidatorBase<T> : MeasurementFieldValidatorBase
        where T: struct, IComparable<T>
    {
        #region Constructors

        protected NumericMeasurementFieldValidatorBase(bool requiredValue)
            : base(requiredValue)
        {

        }

        #endregion

        #region Overrides

        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            var range = GetPatternRange(pattern);

            if (!range.HasValue || !range.Value.IsValid())
            {
                return ValidationResult.Invalid(Resources.MeasurementField_Validation_InvalidRange);
            }

            return ValidationResult.Valid();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Parses again on every call. The derived value checks treat a null result as an invalid
        /// range.
        /// </summary>
        protected Range<T>? GetPatternRange(string pattern)
        {
            return new RangeParser<T>(pattern).Parse();
        }

        #endregion
    }
}
