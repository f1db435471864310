/*
 * Shared pattern handling for numeric fields: RangeParser reads the pattern as a range of T, and
 * subclasses reuse GetPatternRange when they check values against it.
 */
using System;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Lib.Validators;
using Sydabex.Core.Shared.Utils.StringPattern.StringParser;

namespace MeasurementCommon.Service.Services.MeasurementFields.Validators.Base
{
    public abstract class NumericMeasurementFieldValidatorBase<T> : MeasurementFieldValidatorBase where T : struct, IComparable<T>
    {

        protected override ValidationResult Validate(string pattern)
        {
            if (pattern.IsNullOrWhiteSpace())
            {
                return ValidationResult.Valid();
            }

            var range = GetPatternRange(pattern);

            // A pattern the parser cannot read gives null. One that parses but fails IsValid gets
            // the same invalid-range message. A blank pattern was accepted earlier as meaning no
            // range.
            if (range == null || range.Value.IsValid() == false)
            {
                return ValidationResult.Invalid(Resources.Message.MeasurementField_Validation_InvalidRange);
            }

            return ValidationResult.Valid();
        }

        protected Range<T>? GetPatternRange(string pattern)
        {
            AbstractParser<Range<T>?> rangeParser = new RangeParser<T>(pattern);

            return rangeParser.Parse();
        }

        protected NumericMeasurementFieldValidatorBase(bool requiredValue) : base(requiredValue)
        {

        }
    }
}
