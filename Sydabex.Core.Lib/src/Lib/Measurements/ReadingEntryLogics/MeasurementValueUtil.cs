namespace Sydabex.Core.Lib.Measurements.ReadingEntryLogics
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// The stored readings of a measurement. Values holds one text per configured reading, in
    /// reading order, separated by '|' ("10.1=10.05|10.2|"); a reading not entered is empty. A
    /// reading is what was entered, its parts separated by ';' for the logics that enter several
    /// ("10.1;10.3;0.2"), followed, once calculated, by '=' and the value the calculation used
    /// (the expanded value, invariant culture). No reading at all is stored as null.
    /// Reading numbers are one-based.
    /// </summary>
    public static class MeasurementValueUtil
    {
        private const char ReadingSeparator = '|';
        private const char ExpandedValueSeparator = '=';
        private const char PartSeparator = ';';

        /// <summary>
        /// What was entered for a reading, or with returnExpandedValue the value the calculation
        /// used (null while there is none).
        /// </summary>
        public static string GetValue(string value, bool returnExpandedValue)
        {
            if (value == null) return null;

            var separatorIndex = value.IndexOf(ExpandedValueSeparator);

            if (returnExpandedValue)
            {
                return separatorIndex < 0 ? null : value.Substring(separatorIndex + 1);
            }

            return separatorIndex < 0 ? value : value.Substring(0, separatorIndex);
        }

        /// <summary>
        /// As <see cref="GetValue(string, bool)"/> for the given reading of one text per reading;
        /// null for a reading that is not there.
        /// </summary>
        public static string GetValue(string[] values, int reading, bool returnExpandedValue)
        {
            if (values == null || reading < 1 || reading > values.Length) return null;

            return GetValue(values[reading - 1], returnExpandedValue);
        }

        /// <summary>
        /// One text per configured reading; readings beyond the stored ones are empty and stored
        /// readings beyond the count are left out.
        /// </summary>
        public static string[] ValuesToStringArray(string values, int readings)
        {
            var stored = string.IsNullOrEmpty(values) ? new string[0] : values.Split(ReadingSeparator);

            return Enumerable.Range(0, Math.Max(readings, 0))
                .Select(index => index < stored.Length ? stored[index] : string.Empty)
                .ToArray();
        }

        /// <summary>
        /// The stored form of one text per reading, cut or padded to the configured count; null
        /// when no reading is entered.
        /// </summary>
        public static string ValuesToString(string[] values, int readings)
        {
            var texts = Enumerable.Range(0, Math.Max(readings, 0))
                .Select(index => values != null && index < values.Length ? values[index] ?? string.Empty : string.Empty)
                .ToArray();

            return texts.Any(item => !string.IsNullOrWhiteSpace(item)) ? string.Join(ReadingSeparator.ToString(), texts) : null;
        }

        /// <summary>
        /// The values of the configured readings that were entered.
        /// </summary>
        public static List<double> GetActualEntries(this double?[] values, int readings)
        {
            return (values ?? new double?[0])
                .Take(readings)
                .Where(item => item.HasValue)
                .Select(item => item.Value)
                .ToList();
        }

        public static int GetActualEntryCount(double?[] values, int readings)
        {
            return values.GetActualEntries(readings).Count;
        }

        /// <summary>
        /// The highest reading entered in any of the stored values (of the channels of a point);
        /// null when none is entered.
        /// </summary>
        public static int? GetActualLastReading(IEnumerable<string> values, int readings)
        {
            int? lastReading = null;

            foreach (var item in values ?? Enumerable.Empty<string>())
            {
                var texts = ValuesToStringArray(item, readings);

                for (var index = texts.Length - 1; index >= 0; index--)
                {
                    if (IsEntered(texts[index]))
                    {
                        lastReading = Math.Max(lastReading ?? 0, index + 1);
                        break;
                    }
                }
            }

            return lastReading;
        }

        /// <summary>
        /// One text per configured reading with the given reading emptied.
        /// </summary>
        public static string[] DiscardReading(int reading, string values, int readings)
        {
            var texts = ValuesToStringArray(values, readings);

            if (reading >= 1 && reading <= texts.Length)
            {
                texts[reading - 1] = string.Empty;
            }

            return texts;
        }

        /// <summary>
        /// The entered parts of a reading.
        /// </summary>
        internal static string[] SplitParts(string value)
        {
            return (GetValue(value, false) ?? string.Empty).Split(PartSeparator);
        }

        /// <summary>
        /// A typed number, in the current culture or the invariant one; null for anything else.
        /// </summary>
        internal static double? ParseNumber(string value)
        {
            if (string.IsNullOrWhiteSpace(value)) return null;

            return double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out var result)
                   || double.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result)
                ? result
                : (double?)null;
        }

        private static bool IsEntered(string value)
        {
            return SplitParts(value).Any(item => !string.IsNullOrWhiteSpace(item));
        }
    }
}
