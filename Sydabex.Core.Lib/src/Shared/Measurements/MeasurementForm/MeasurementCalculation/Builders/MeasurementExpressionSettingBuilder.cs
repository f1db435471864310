/*
 * Gathers the inputs of a MeasurementExpressionInterpreter into one MeasurementExpressionSetting.
 * The constructor sets the rounding values and parameters, the fluent setters add the
 * measurement's results and readings in any order, and Build hands back the object being filled.
 */
namespace Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Builders
{
    using System.Collections.Generic;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.CalculationRounding.RoundingTypeParameters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.ExpressionInterpreters;
    using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;

    /// <summary>
    /// Collects the inputs of a <see cref="MeasurementExpressionInterpreter"/>. A value set twice
    /// keeps the last one.
    /// </summary>
    public class MeasurementExpressionSettingBuilder
    {
        /// <summary>
        /// Build returns this instance, not a copy, so setters called after Build still change the
        /// setting already handed out.
        /// </summary>
        private readonly MeasurementExpressionSetting _setting;

        public MeasurementExpressionSettingBuilder(RoundingTypeParameters roundingTypeParameters, List<MeasurementCalculationParameterView> parameters)
        {
            // A null parameter list becomes an empty one so the interpreter can enumerate it. A
            // null roundingTypeParameters is kept, and the interpreter then looks rounding names
            // up only in Parameters.
            _setting = new MeasurementExpressionSetting
            {
                RoundingTypeParameters = roundingTypeParameters,
                Parameters = parameters ?? new List<MeasurementCalculationParameterView>()
            };
        }

        public MeasurementExpressionSettingBuilder SetCalculatedExpectedValue(double? calculatedExpectedValue)
        {
            _setting.CalculatedExpectedValue = calculatedExpectedValue;
            return this;
        }

        public MeasurementExpressionSettingBuilder SetMean(double? mean)
        {
            _setting.Mean = mean;
            return this;
        }

        public MeasurementExpressionSettingBuilder SetStandardDeviation(double? standardDeviation)
        {
            _setting.StandardDeviation = standardDeviation;
            return this;
        }

        public MeasurementExpressionSettingBuilder SetError(double? error)
        {
            _setting.Error = error;
            return this;
        }

        public MeasurementExpressionSettingBuilder SetValues(double?[] values)
        {
            _setting.Values = values;
            return this;
        }

        public MeasurementExpressionSetting Build()
        {
            return _setting;
        }
    }
}
