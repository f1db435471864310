using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Sydabex.Core.Lib.Extensions
{
    /// <summary>
    /// String helpers. The Split methods accept null and give an empty list; all but
    /// SplitBySemicolonKeepEmpty trim the parts and drop the empty ones.
    /// </summary>
    public static class StringExtension
    {
        public static bool IsNullOrWhiteSpace(this string value)
        {
            return string.IsNullOrWhiteSpace(value);
        }

        public static bool IsNotNullOrWhiteSpace(this string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        public static List<string> SplitByComma(this string value)
        {
            return SplitBy(value, ',');
        }

        public static List<string> SplitByColon(this string value)
        {
            return SplitBy(value, ':');
        }

        public static List<string> SplitByPipe(this string value)
        {
            return SplitBy(value, '|');
        }

        public static List<string> SplitByPipeOrComma(this string value)
        {
            return SplitBy(value, '|', ',');
        }

        public static List<string> SplitBySemicolon(this string value)
        {
            return SplitBy(value, ';');
        }

        public static List<string> SplitBySemicolonKeepEmpty(this string value)
        {
            return value == null ? new List<string>() : value.Split(';').ToList();
        }

        public static List<string> SplitByNewLine(this string value)
        {
            return value == null
                ? new List<string>()
                : value.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public static string FirstBySemicolon(this string value)
        {
            return value.SplitBySemicolon().FirstOrDefault();
        }

        public static string JoinByComma(this IEnumerable<string> values)
        {
            return string.Join(",", values);
        }

        public static string JoinByNewLine(this IEnumerable<string> values)
        {
            return string.Join(Environment.NewLine, values);
        }

        public static string JoinBySemicolon(this IEnumerable<string> values)
        {
            return string.Join(";", values);
        }

        /// <summary>
        /// The value, or the fallback when the value is null or blank.
        /// </summary>
        public static string Coalesce(this string value, string fallback)
        {
            return string.IsNullOrWhiteSpace(value) ? fallback : value;
        }

        /// <summary>
        /// The channel count held in an attribute value; null when there is none or it is not a
        /// whole number.
        /// </summary>
        public static int? ParseChannelCount(this string value)
        {
            return value?.Trim().TryParseNullableInt();
        }

        public static bool IsNumber(this string value)
        {
            return value.TryParseNullableDecimal().HasValue;
        }

        /// <summary>
        /// True for a non-blank text that is not a plain number, i.e. a variable or an expression.
        /// </summary>
        public static bool ContainsVariableOrFormula(this string value)
        {
            return value.IsNotNullOrWhiteSpace() && !value.IsNumber();
        }

        public static decimal? TryParseNullableDecimal(this string value)
        {
            return decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result)
                ? result
                : (decimal?)null;
        }

        public static int? TryParseNullableInt(this string value)
        {
            return int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result)
                ? result
                : (int?)null;
        }

        public static double? ToNullableDouble(this string value)
        {
            return double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out var result)
                ? result
                : (double?)null;
        }

        /// <summary>
        /// "true"/"false" in any casing, or a number where non-zero is true; anything else is false.
        /// </summary>
        public static bool ToBoolean(this string value)
        {
            if (bool.TryParse(value?.Trim(), out var result))
            {
                return result;
            }

            return int.TryParse(value, out var number) && number != 0;
        }

        /// <summary>
        /// Replaces every character that a file name may not hold with '_'.
        /// </summary>
        public static string MakeApplicableForFileName(this string value)
        {
            if (value == null)
            {
                return null;
            }

            var invalidChars = Path.GetInvalidFileNameChars().Concat(new[] { '<', '>', ':', '"', '/', '\\', '|', '?', '*' });
            return invalidChars.Aggregate(value, (current, invalidChar) => current.Replace(invalidChar, '_'));
        }

        private static List<string> SplitBy(string value, params char[] separators)
        {
            if (value == null)
            {
                return new List<string>();
            }

            return value.Split(separators)
                        .Select(item => item.Trim())
                        .Where(item => item.Length > 0)
                        .ToList();
        }
    }
}
