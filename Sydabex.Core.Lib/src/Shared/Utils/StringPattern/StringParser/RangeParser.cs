/*
 * A regex splits the text into a min part and an optional max part, each part is then converted to
 * T, and failure at either stage yields null.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Sydabex.Core.Shared.Utils.StringPattern.StringParser
{
    /// <summary>
    /// Reads "min-max" (e.g. "0-100", "-5-5") or a single number, which gives a range with equal
    /// bounds. Numbers use the invariant culture. Parse returns null for any other text.
    /// </summary>
    public sealed class RangeParser<T> : AbstractParser<Range<T>?> where T : struct, IComparable<T>
    {
        /// <summary>
        /// A leading '-' belongs to the number, so "1--2" gives min "1" and max "-2".
        /// </summary>
        private static readonly Regex RangeRegex = new Regex(@"^\s*(?<min>-?[^-\s]+)\s*(-\s*(?<max>-?[^-\s]+))?\s*$");

        public RangeParser(string text)
            : base(text)
        {
        }

        public override Range<T>? Parse()
        {
            if (string.IsNullOrWhiteSpace(Text))
            {
                return null;
            }

            var match = RangeRegex.Match(Text);
            if (!match.Success)
            {
                return null;
            }

            var min = ParseValue(match.Groups["min"].Value);
            // A lone number reuses min: "7" gives Min 7 and Max 7.
            var max = match.Groups["max"].Success ? ParseValue(match.Groups["max"].Value) : min;

            if (!min.HasValue || !max.HasValue)
            {
                return null;
            }

            // Bounds are kept as written: "10-2" gives Min 10, Max 2, which IsValid reports false.
            return new Range<T>(min.Value, max.Value);
        }

        private static T? ParseValue(string value)
        {
            try
            {
                // For int, "1.5" fails to format; for byte, "300" overflows; both give null.
                return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
            }
            catch (FormatException)
            {
                return null;
            }
            catch (OverflowException)
            {
                return null;
            }
        }
    }
}
