namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// What all entry logics share: a reading holds the parts that were entered and, once
    /// calculated, its value; a reading without a stored value is worked out from its parts.
    /// </summary>
    public abstract class ReadingEntryLogicBase : IReadingEntryLogic
    {
        public double?[] Deserialize(string values, int readings)
        {
            return DeserializeToStringArray(values, readings)
                .Select(item => MeasurementValueUtil.ParseNumber(MeasurementValueUtil.GetValue(item, true)) ?? GetValue(MeasurementValueUtil.SplitParts(item)))
                .ToArray();
        }

        public string[] DeserializeToStringArray(string values, int readings)
        {
            return MeasurementValueUtil.ValuesToStringArray(values, readings);
        }

        public List<string> Validate(string[] values)
        {
            return (values ?? new string[0])
                .Where(item => !string.IsNullOrWhiteSpace(item) && !MeasurementValueUtil.ParseNumber(item).HasValue)
                .Select(item => $"'{item.Trim()}' is not a number.")
                .ToList();
        }

        /// <summary>
        /// The second part less the first: the change of the indication between the two.
        /// </summary>
        public double CalculateValue(double first, double second)
        {
            return second - first;
        }

        /// <summary>
        /// The reading worked out from its entered parts; null while they are incomplete.
        /// </summary>
        protected abstract double? GetValue(string[] parts);

        protected static double? GetPart(string[] parts, int index)
        {
            return index < parts.Length ? MeasurementValueUtil.ParseNumber(parts[index]) : null;
        }
    }
}
