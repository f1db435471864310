namespace Sydabex.Core.Lib.OperationInterpreters
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A named value a formula refers to, e.g. "@Nominal". Numbers are held as double, texts as
    /// string; a missing number is null.
    /// </summary>
    public class OperationInterpreterParameter
    {
        private OperationInterpreterParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }

        /// <summary>
        /// Creates the parameter with the value converted to T (decimal to double?, any value to
        /// string, ...).
        /// </summary>
        public static OperationInterpreterParameter Create<T>(string name, object value)
        {
            if (value == null) return new OperationInterpreterParameter(name, null);

            var targetType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (targetType == typeof(string))
            {
                return new OperationInterpreterParameter(name, Convert.ToString(value, CultureInfo.InvariantCulture));
            }

            if (targetType == typeof(bool))
            {
                return new OperationInterpreterParameter(name, Convert.ToBoolean(value, CultureInfo.InvariantCulture));
            }

            return new OperationInterpreterParameter(name, Convert.ToDouble(value, CultureInfo.InvariantCulture));
        }
    }
}
