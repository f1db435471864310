namespace Sydabex.Core.Lib.Measurements.Uncertainty
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using Sydabex.Core.Lib.Enums;
    using Sydabex.Core.Lib.Exceptions;
    using Sydabex.Core.Lib.OperationInterpreters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.UncertaintyCalculation.Models;
    using Sydabex.Core.Shared.Views;

    /// <summary>
    /// Evaluates an uncertainty budget for one measurement (GUM): each component gives a value,
    /// from the row of its value table that covers the tested value and the influence quantity,
    /// or from its evaluation formula ("@U" holds the table value). The value becomes a standard
    /// uncertainty through the divisor of its distribution, is weighted by the sensitivity
    /// coefficient, and the components are combined as root sum of squares. The combined
    /// uncertainty is expanded by the budget's coverage factor and rounded to its significant
    /// digits. Components whose exclusion condition holds are left out.
    /// </summary>
    public class UncertaintyCalculator
    {
        private const string ComponentValueVariable = "@U";

        private readonly UncertaintyBudgetView _budget;
        private readonly IReadOnlyCollection<UncertaintyComponentView> _components;
        private readonly IReadOnlyCollection<UncertaintyCalculationParameterView> _parameters;

        public UncertaintyCalculator(
            UncertaintyBudgetView budget,
            IEnumerable<UncertaintyComponentView> components,
            IEnumerable<UncertaintyCalculationParameterView> parameters,
            IEnumerable<UnitOfMeasureConversionView> parameterUoms)
        {
            _budget = budget;
            _components = components?.ToList() ?? new List<UncertaintyComponentView>();
            _parameters = parameters?.ToList() ?? new List<UncertaintyCalculationParameterView>();
        }

        /// <summary>
        /// True when at least one component that is not excluded has a value for these parameters.
        /// </summary>
        public bool IsAvailableAnyUncertaintyComponentsValues()
        {
            var variables = CreateVariables();
            var testValue = GetTestValue();
            return GetConsideredComponents(variables).Any(component => GetComponentValue(component, testValue, variables) != null);
        }

        /// <summary>
        /// The expanded uncertainty; empty when any component that is not excluded has no value
        /// yet, so a budget is never combined from part of its components.
        /// </summary>
        public UncertaintyCalculationResult Calculate()
        {
            var variables = CreateVariables();
            var testValue = GetTestValue();
            var sumOfSquares = 0d;

            foreach (var component in GetConsideredComponents(variables))
            {
                var value = GetComponentValue(component, testValue, variables);
                var standardUncertainty = value == null ? null : GetStandardUncertainty(component, value.Value, testValue);
                if (standardUncertainty == null) return new UncertaintyCalculationResult();

                var contribution = component.SensitivityCoefficient * standardUncertainty.Value;
                sumOfSquares += contribution * contribution;
            }

            var expandedUncertainty = GetCoverageFactor() * Math.Sqrt(sumOfSquares);
            return new UncertaintyCalculationResult
            {
                RoundedExpandedUncertainty = RoundToSignificantDigits(expandedUncertainty, _budget.SignificantDigits)
            };
        }

        private List<OperationInterpreterParameter> CreateVariables()
        {
            return _parameters.Select(parameter =>
                    parameter.ValueType.IsText()
                        ? OperationInterpreterParameter.Create<string>(parameter.ParameterName, parameter.Text ?? string.Empty)
                        : OperationInterpreterParameter.Create<double?>(parameter.ParameterName, parameter.Value))
                .ToList();
        }

        private double? GetTestValue()
        {
            return (double?)_parameters.FirstOrDefault(item => item.ParameterType == CalculatorParameterType.TestMeasurement)?.Value;
        }

        private IEnumerable<UncertaintyComponentView> GetConsideredComponents(List<OperationInterpreterParameter> variables)
        {
            return _components.Where(component => !IsExcluded(component, variables));
        }

        /// <summary>
        /// A condition that cannot be evaluated, e.g. for a missing value, does not exclude.
        /// </summary>
        private static bool IsExcluded(UncertaintyComponentView component, List<OperationInterpreterParameter> variables)
        {
            if (!component.ExclusionCondition.IsText()) return false;

            try
            {
                return new ParameterInterpreter<bool>(component.ExclusionCondition, variables).Evaluate();
            }
            catch (OperationInterpreterException)
            {
                return false;
            }
        }

        private double? GetComponentValue(UncertaintyComponentView component, double? testValue, List<OperationInterpreterParameter> variables)
        {
            var row = FindComponentValue(component, testValue);
            var tableValue = row == null ? null : GetRowValue(row, testValue);

            if (!component.EvaluationFormula.IsText()) return tableValue;

            var formulaVariables = variables
                .Append(OperationInterpreterParameter.Create<double?>(ComponentValueVariable, tableValue))
                .ToList();
            try
            {
                return new ParameterInterpreter<double?>(component.EvaluationFormula, formulaVariables).Evaluate();
            }
            catch (OperationInterpreterException)
            {
                return null;
            }
        }

        /// <summary>
        /// The first row whose measured-value range covers the tested value and whose influence
        /// range covers the influence quantity, each checked only when the component varies on it.
        /// </summary>
        private ComponentValue FindComponentValue(UncertaintyComponentView component, double? testValue)
        {
            var influenceValue = (double?)_parameters.FirstOrDefault(item =>
                item.ParameterType == CalculatorParameterType.InfluenceQuantity &&
                item.ParameterName == component.InfluenceQuantityParameterName)?.Value;

            return (component.ComponentValues ?? new List<ComponentValue>()).FirstOrDefault(row =>
                (!component.UncertaintyVaryOnMeasuredValue || IsInRange(testValue, row.RangeMin, row.RangeMax)) &&
                (!component.UncertaintyVaryOnInfluenceQuantity || IsInRange(influenceValue, row.InfluenceMin, row.InfluenceMax)));
        }

        private static bool IsInRange(double? value, double? min, double? max)
        {
            return value.HasValue && (min == null || value >= min) && (max == null || value <= max);
        }

        /// <summary>
        /// A row based on a parameter takes that parameter's value; otherwise its fixed value, or
        /// gain times the tested value plus offset.
        /// </summary>
        private double? GetRowValue(ComponentValue row, double? testValue)
        {
            if (row.ParameterName.IsText())
            {
                return (double?)_parameters.FirstOrDefault(item => item.ParameterName == row.ParameterName)?.Value;
            }

            if (row.Value.HasValue) return row.Value;

            if (row.Gain == null && row.Offset == null) return null;

            return testValue * (row.Gain ?? 0) + (row.Offset ?? 0);
        }

        /// <summary>
        /// Percent values are taken of the tested value. A one-sigma value is already a standard
        /// uncertainty; any other is divided by the divisor of its distribution.
        /// </summary>
        private static double? GetStandardUncertainty(UncertaintyComponentView component, double value, double? testValue)
        {
            if (component.UncertaintyRepresentation == UncertaintyRepresentation.Percent ||
                component.UncertaintyRepresentation == UncertaintyRepresentation.AbsolutePercent)
            {
                if (testValue == null) return null;
                value = value / 100 * Math.Abs(testValue.Value);
            }

            if (component.UncertaintyRepresentation == UncertaintyRepresentation.OneSigma) return Math.Abs(value);

            return Math.Abs(value) / GetDivisor(component);
        }

        /// <summary>
        /// Normal: the component's own divisor (its coverage factor), 1 when none is set;
        /// rectangular √3, triangular √6, U-shaped √2.
        /// </summary>
        private static double GetDivisor(UncertaintyComponentView component)
        {
            switch (component.ProbabilityDistribution)
            {
                case ProbabilityDistribution.Rectangular:
                    return Math.Sqrt(3);
                case ProbabilityDistribution.Triangular:
                    return Math.Sqrt(6);
                case ProbabilityDistribution.UShaped:
                    return Math.Sqrt(2);
                default:
                    return component.Divisor > 0 ? component.Divisor : 1;
            }
        }

        /// <summary>
        /// The coverage factor for the budget's coverage probability (CoverageFactor, else
        /// Confidence, in percent; 95.45 when neither is set, which gives k = 2 for a normal
        /// distribution). With Student's t the budget's degrees of freedom apply.
        /// </summary>
        private double GetCoverageFactor()
        {
            var probability = (double)(_budget.CoverageFactor ?? _budget.Confidence ?? 95.45m) / 100;
            var z = InverseStandardNormal((1 + probability) / 2);

            if (_budget.CoverageFactorDistribution != CoverageFactorDistribution.StudentT || _budget.DegreesOfFreedom <= 0) return z;

            // Cornish-Fisher expansion of the t quantile in terms of the normal quantile.
            double v = _budget.DegreesOfFreedom;
            var z3 = Math.Pow(z, 3);
            var z5 = Math.Pow(z, 5);
            var z7 = Math.Pow(z, 7);
            var z9 = Math.Pow(z, 9);
            return z
                + (z3 + z) / (4 * v)
                + (5 * z5 + 16 * z3 + 3 * z) / (96 * v * v)
                + (3 * z7 + 19 * z5 + 17 * z3 - 15 * z) / (384 * Math.Pow(v, 3))
                + (79 * z9 + 776 * z7 + 1482 * z5 - 1920 * z3 - 945 * z) / (92160 * Math.Pow(v, 4));
        }

        /// <summary>
        /// The x for which the standard normal distribution function gives p, found by bisection.
        /// </summary>
        private static double InverseStandardNormal(double p)
        {
            double low = -10, high = 10;
            for (var i = 0; i < 100; i++)
            {
                var middle = (low + high) / 2;
                if (StandardNormal(middle) < p) low = middle;
                else high = middle;
            }

            return (low + high) / 2;
        }

        /// <summary>
        /// Standard normal distribution function through the error function (Abramowitz and Stegun
        /// 7.1.26, error below 1.5e-7).
        /// </summary>
        private static double StandardNormal(double x)
        {
            var t = 1 / (1 + 0.3275911 * Math.Abs(x) / Math.Sqrt(2));
            var erf = 1 - t * (0.254829592 + t * (-0.284496736 + t * (1.421413741 + t * (-1.453152027 + t * 1.061405429))))
                * Math.Exp(-x * x / 2);
            return x >= 0 ? (1 + erf) / 2 : (1 - erf) / 2;
        }

        /// <summary>
        /// E.g. 0.012345 with 2 significant digits gives "0.012", 1234.5 gives "1200".
        /// </summary>
        private static string RoundToSignificantDigits(double value, int significantDigits)
        {
            if (value == 0) return "0";

            var decimals = Math.Max(significantDigits, 1) - 1 - (int)Math.Floor(Math.Log10(Math.Abs(value)));
            if (decimals <= 0)
            {
                var scale = Math.Pow(10, -decimals);
                return (Math.Round(value / scale, MidpointRounding.AwayFromZero) * scale).ToString("F0", CultureInfo.InvariantCulture);
            }

            decimals = Math.Min(decimals, 15);
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString("F" + decimals, CultureInfo.InvariantCulture);
        }
    }
}
