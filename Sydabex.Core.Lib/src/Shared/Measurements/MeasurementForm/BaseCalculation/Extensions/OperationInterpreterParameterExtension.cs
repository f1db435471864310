namespace Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Extensions
{
    using System.Collections.Generic;
    using System.Linq;
    using Sydabex.Core.Lib.OperationInterpreters;

    public static class OperationInterpreterParameterExtension
    {
        /// <summary>
        /// True when any parameter has no value (a null number or a blank text).
        /// </summary>
        public static bool AnyEmptyValue(this IEnumerable<OperationInterpreterParameter> parameters)
        {
            return parameters.Any(IsEmpty);
        }

        /// <summary>
        /// The names of the parameters without a value.
        /// </summary>
        public static IEnumerable<string> GetParameterWithEmptyValue(this IEnumerable<OperationInterpreterParameter> parameters)
        {
            return parameters.Where(IsEmpty).Select(item => item.Name);
        }

        private static bool IsEmpty(OperationInterpreterParameter parameter)
        {
            return parameter.Value == null || (parameter.Value is string text && string.IsNullOrWhiteSpace(text));
        }
    }
}
