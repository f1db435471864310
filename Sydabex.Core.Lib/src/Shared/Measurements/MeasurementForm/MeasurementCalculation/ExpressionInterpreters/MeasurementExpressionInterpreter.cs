/*
 * Converts one value with a set's conversion rule and returns the result, its decimal places and,
 * on failure, the reason. Each InterpretExpression call reads the shared setting afresh into
 * formula variables, runs a new OperationInterpreter over them, then rounds a good result if the
 * rule asks for it. Because of this, UpdateCalculatedExpectedValue changes what later calls see.
 * An OperationInterpreterException comes back as a null value with its message, while other
 * exceptions propagate.
 */
namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Exceptions;
    using Sydabex.Core.Lib.OperationInterpreters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

    /// <summary>
    /// Applies a conversion rule of a measurement set to a value. The rule's expression is a
    /// formula in which @Value is the value to convert; it may also use the measurement's
    /// parameters and @CalculatedExpectedValue, @Mean, @SD, @Error and @Reading1..@ReadingN.
    /// A rule with RoundingType SignificantFigures rounds the result (away from zero) to the
    /// number of figures its RoundingParameter gives, a number or the name of a parameter, plus
    /// RoundingShift.
    /// </summary>
    public class MeasurementExpressionInterpreter
    {
        public const string ValueVariable = "@Value";
        public const string CalculatedExpectedValueVariable = "@CalculatedExpectedValue";
        public const string MeanVariable = "@Mean";
        public const string StandardDeviationVariable = "@SD";
        public const string ErrorVariable = "@Error";
        public const string ReadingVariable = "@Reading";

        private readonly MeasurementExpressionSetting _setting;

        public MeasurementExpressionInterpreter(MeasurementExpressionSetting setting)
        {
            // The setting is kept by reference and must not be null. UpdateCalculatedExpectedValue
            // dereferences it, and so does any call with a non-blank rule.
            _setting = setting;
        }

        /// <summary>
        /// Later rules see the given value as @CalculatedExpectedValue.
        /// </summary>
        public void UpdateCalculatedExpectedValue(double? calculatedExpectedValue)
        {
            _setting.CalculatedExpectedValue = calculatedExpectedValue;
        }

        public InterpretExpressionResultView InterpretExpression(MeasurementConversionRule rule, double? value)
        {
            // Starts as a pass-through: with no rule, the caller gets the input value and its
            // decimal places, with Evaluated false.
            var result = new InterpretExpressionResultView { Value = value, DecimalPlaces = GetDecimalPlaces(value) };

            if (string.IsNullOrWhiteSpace(rule?.RuleExpression)) return result;

            var interpreter = new OperationInterpreter(rule.RuleExpression, CreateParameters(value));
            try
            {
                var number = OperationInterpreter.ToNumber(interpreter.Evaluate());

                // If the interpreter reports empty variables, the number is discarded even when
                // Evaluate produced one, and their names go back comma-joined in EmptyVariables.
                if (interpreter.EmptyVariables.Count > 0)
                {
                    result.Value = null;
                    result.DecimalPlaces = null;
                    result.EmptyVariables = string.Join(",", interpreter.EmptyVariables);
                    return result;
                }

                // A missing, NaN or infinite result comes back as null with Evaluated false and no
                // EmptyVariables text.
                if (!number.HasValue || double.IsNaN(number.Value) || double.IsInfinity(number.Value))
                {
                    result.Value = null;
                    result.DecimalPlaces = null;
                    return result;
                }

                result.Value = number;
                result.DecimalPlaces = GetDecimalPlaces(number);
                result.Evaluated = true;

                if (rule.RoundingApplied())
                {
                    ApplyRounding(rule, result);
                }
            }
            catch (OperationInterpreterException exception)
            {
                result.Value = null;
                result.DecimalPlaces = null;
                result.EmptyVariables = exception.Message;
            }

            return result;
        }

        private List<OperationInterpreterParameter> CreateParameters(double? value)
        {
            // The value being converted comes first, so it wins over a parameter of the same name;
            // the measurement's parameters come before its other results.
            var parameters = new List<OperationInterpreterParameter> { OperationInterpreterParameter.Create<double?>(ValueVariable, value) };

            // Text-type parameters go in as strings, with a missing text as an empty string. All
            // others go in as nullable numbers.
            parameters.AddRange(_setting.Parameters.Select(parameter => parameter.ValueType.IsText()
                ? OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                : OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value)));

            parameters.Add(OperationInterpreterParameter.Create<double?>(CalculatedExpectedValueVariable, _setting.CalculatedExpectedValue));
            parameters.Add(OperationInterpreterParameter.Create<double?>(MeanVariable, _setting.Mean));
            parameters.Add(OperationInterpreterParameter.Create<double?>(StandardDeviationVariable, _setting.StandardDeviation));
            parameters.Add(OperationInterpreterParameter.Create<double?>(ErrorVariable, _setting.Error));

            // Example: Values {1.2, null, 1.4} gives @Reading1 = 1.2, @Reading2 = null and
            // @Reading3 = 1.4.
            var values = _setting.Values ?? Array.Empty<double?>();
            for (var i = 0; i < values.Length; i++)
            {
                parameters.Add(OperationInterpreterParameter.Create<double?>($"{ReadingVariable}{i + 1}", values[i]));
            }

            return parameters;
        }

        private void ApplyRounding(MeasurementConversionRule rule, InterpretExpressionResultView result)
        {
            if (rule.RoundingType != RoundingType.SignificantFigures) return;

            var figures = GetRoundingParameterValue(rule.RoundingParameter);
            if (!figures.HasValue) return;

            figures += rule.RoundingShift.GetValueOrDefault();
            // A shift can push the count below one. For example, 3 with shift -5 gives -2, which
            // is clamped to 1.
            if (figures < 1) figures = 1;

            var number = result.Value.GetValueOrDefault();
            // Zero has no logarithm, so it takes exponent 0. Example: 0.012345 to 3 figures gives
            // exponent -2 and decimalPlaces 3 - 1 + 2 = 4, so the result is 0.0123.
            var exponent = number == 0d ? 0 : (int)Math.Floor(Math.Log10(Math.Abs(number)));
            var decimalPlaces = figures.Value - 1 - exponent;

            if (decimalPlaces >= 0)
            {
                // Math.Round accepts at most 15 digits, so the digits are capped while
                // DecimalPlaces keeps the full count.
                result.Value = Math.Round(number, Math.Min(decimalPlaces, 15), MidpointRounding.AwayFromZero);
                result.DecimalPlaces = decimalPlaces;
            }
            else
            {
                // Fewer figures than integer digits: 12345 to 2 figures gives 12000.
                var factor = Math.Pow(10d, -decimalPlaces);
                // Rounding can add a digit. For example, 98765 to 1 figure gives decimalPlaces -4
                // and factor 10000; 9.8765 rounds to 10, so the result is 100000.
                result.Value = Math.Round(number / factor, MidpointRounding.AwayFromZero) * factor;
                result.DecimalPlaces = 0;
            }
        }

        private int? GetRoundingParameterValue(string roundingParameter)
        {
            if (string.IsNullOrWhiteSpace(roundingParameter)) return null;

            // A plain integer, trimmed and parsed with the invariant culture, is taken as the
            // figure count itself.
            if (int.TryParse(roundingParameter.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var figures)) return figures;

            // Otherwise the name is looked up case-insensitively, first in RoundingTypeParameters
            // and then in Parameters. A first match whose value is null also falls through to the
            // second lookup.
            var value = _setting.RoundingTypeParameters?.GetValue(roundingParameter.Trim())
                ?? _setting.Parameters
                    .FirstOrDefault(item => string.Equals(item.ParameterName, roundingParameter.Trim(), StringComparison.OrdinalIgnoreCase))
                    ?.Value;

            // decimal.Round rounds halves to even, so 2.5 gives 2 and 3.5 gives 4. A value outside
            // the int range makes decimal.ToInt32 throw OverflowException.
            return value.HasValue ? (int?)decimal.ToInt32(decimal.Round(value.Value)) : null;
        }

        private static int? GetDecimalPlaces(double? value)
        {
            if (!value.HasValue || double.IsNaN(value.Value) || double.IsInfinity(value.Value)) return null;

            // Takes the decimal scale of the G15 text, which hides binary noise: 0.1 + 0.2 prints
            // as 0.3 and gives 1, 1E-05 gives 5, and 2.0 gives 0. A value beyond the decimal
            // range, such as 1E+30, fails to parse and gives null.
            return decimal.TryParse(value.Value.ToString("G15", CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out var number)
                ? (int?)((decimal.GetBits(number)[3] >> 16) & 0xFF)
                : null;
        }
    }
}
