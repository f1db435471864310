namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Interpreters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Sydabex.Core.Lib.Exceptions;
    using Sydabex.Core.Lib.OperationInterpreters;

    /// <summary>
    /// Evaluates a formula over the given parameters and returns its value as T (double?,
    /// decimal?, bool, string, ...). A blank formula or a null result gives default(T); errors
    /// in the formula throw <see cref="OperationInterpreterException"/>.
    /// </summary>
    public class ParameterInterpreter<T>
    {
        private readonly string _expression;
        private readonly IEnumerable<OperationInterpreterParameter> _parameters;

        public ParameterInterpreter(string expression, IEnumerable<OperationInterpreterParameter> parameters)
        {
            _expression = expression;
            _parameters = parameters;
        }

        public T Evaluate()
        {
            if (string.IsNullOrWhiteSpace(_expression)) return default(T);

            var result = new OperationInterpreter(_expression, _parameters).Evaluate();
            if (result == null) return default(T);

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);

            if (targetType == typeof(string))
            {
                // Numbers are written with 15 significant digits, so 0.1 + 0.2 gives "0.3".
                var text = result is double number
                    ? number.ToString("G15", CultureInfo.InvariantCulture)
                    : Convert.ToString(result, CultureInfo.InvariantCulture);
                return (T)(object)text;
            }

            if (targetType == typeof(bool))
            {
                return (T)(object)OperationInterpreter.ToBoolean(result);
            }

            var value = OperationInterpreter.ToNumber(result);
            if (!value.HasValue) return default(T);

            if (double.IsNaN(value.Value) || double.IsInfinity(value.Value))
            {
                throw new OperationInterpreterException($"'{_expression}' does not give a finite number.", _expression);
            }

            return (T)Convert.ChangeType(value.Value, targetType, CultureInfo.InvariantCulture);
        }
    }
}
