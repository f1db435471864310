using System;
using System.Globalization;

namespace Sydabex.Core.Lib.Utils
{
    /// <summary>
    /// Decimal places of typed numbers and the display texts of measured values. Texts are written
    /// in the invariant culture, so they parse back with TryParseNullableDecimal/ToNullableDouble.
    /// Rounding is away from zero; a null value gives a null text.
    /// </summary>
    public static class DoubleUtil
    {
        private const int MaxDecimalPlaces = 28;
        private const string TrimmedFormat = "0.############################";

        /// <summary>
        /// Digits after the decimal point as typed, trailing zeros included ("1.250" gives 3).
        /// Blank or unparseable text gives 0.
        /// </summary>
        public static int GetDecimalPointPlacesCount(this string value)
        {
            return GetNullableDecimalPlacesCount(value) ?? 0;
        }

        /// <summary>
        /// As GetDecimalPointPlacesCount, but null for blank or unparseable text.
        /// </summary>
        public static int? GetNullableDecimalPlacesCount(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            if (decimal.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.CurrentCulture, out var parsed)
                || decimal.TryParse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            {
                return (decimal.GetBits(parsed)[3] >> 16) & 0xFF;
            }

            return null;
        }

        /// <summary>
        /// Decimal places needed to reach the first significant digit of a value below one, e.g.
        /// 0.0025 gives 3. Null, zero and values of one or more give 0.
        /// </summary>
        public static int GetFirstSignificantDigitPosition(double? value)
        {
            if (!value.HasValue || value.Value == 0 || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
            {
                return 0;
            }

            var absolute = Math.Abs(value.Value);
            return absolute >= 1 ? 0 : (int)-Math.Floor(Math.Log10(absolute));
        }

        /// <summary>
        /// A formula text that is a plain number, as a number; null for an expression or a blank.
        /// </summary>
        public static decimal? ToNullableDecimal(this string value)
        {
            return decimal.TryParse(value?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out var result)
                ? result
                : (decimal?)null;
        }

        public static string ApplyDecimalPlacesToNominal(decimal? value, int? decimalPlaces)
        {
            return ApplyDecimalPlaces(value, decimalPlaces);
        }

        public static string ApplyDecimalPlacesToExpectedValue(this decimal? value, int? decimalPlaces)
        {
            return ApplyDecimalPlaces(value, decimalPlaces);
        }

        public static string ApplyDecimalPlacesToExpectedValue(this double? value, int? decimalPlaces)
        {
            return ApplyDecimalPlaces(ToDecimal(value), decimalPlaces);
        }

        public static string ApplyDecimalPlacesToMinMax(decimal? value, int? decimalPlaces)
        {
            return ApplyDecimalPlaces(value, decimalPlaces);
        }

        public static string ApplyDecimalPlacesToResolution(decimal? value, int? decimalPlaces)
        {
            return ApplyDecimalPlaces(value, decimalPlaces);
        }

        /// <summary>
        /// The limit without trailing zeros, e.g. 0.0500 gives "0.05".
        /// </summary>
        public static string ApplyDecimalPlacesToMaxAllowedSd(decimal? value)
        {
            return value?.ToString(TrimmedFormat, CultureInfo.InvariantCulture);
        }

        public static string ApplyDecimalPlacesToMaxAllowedRange(decimal? value)
        {
            return value?.ToString(TrimmedFormat, CultureInfo.InvariantCulture);
        }

        public static string ApplyDecimalPlacesToMaxAllowedDelta(decimal? value)
        {
            return value?.ToString(TrimmedFormat, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Mean, delta and range are in the unit of the readings: the set's decimal places win,
        /// and significant figures apply only when the set has no decimal places.
        /// </summary>
        public static string ApplyDecimalPlacesToMean(double? value, int? decimalPlaces, int? significantFigures)
        {
            return ApplyPrecision(value, decimalPlaces, significantFigures, significantFiguresFirst: false);
        }

        public static string ApplyDecimalPlacesToDelta(double? value, int? decimalPlaces, int? significantFigures)
        {
            return ApplyPrecision(value, decimalPlaces, significantFigures, significantFiguresFirst: false);
        }

        public static string ApplyDecimalPlacesToRange(double? value, int? decimalPlaces, int? significantFigures)
        {
            return ApplyPrecision(value, decimalPlaces, significantFigures, significantFiguresFirst: false);
        }

        /// <summary>
        /// SD and CV describe the spread: significant figures win, and the set's decimal places
        /// apply only when it has no significant figures.
        /// </summary>
        public static string ApplyDecimalPlacesToSd(double? value, int? decimalPlaces, int? significantFigures)
        {
            return ApplyPrecision(value, decimalPlaces, significantFigures, significantFiguresFirst: true);
        }

        public static string ApplyDecimalPlacesToCv(double? value, int? decimalPlaces, int? significantFigures)
        {
            return ApplyPrecision(value, decimalPlaces, significantFigures, significantFiguresFirst: true);
        }

        /// <summary>
        /// A TAR is a ratio: only significant figures apply, without them it is kept as is.
        /// </summary>
        public static string ApplyDecimalPlacesToTar(this double? value, int? significantFigures)
        {
            return ApplyPrecision(value, null, significantFigures, significantFiguresFirst: true);
        }

        private static string ApplyPrecision(double? value, int? decimalPlaces, int? significantFigures, bool significantFiguresFirst)
        {
            var number = ToDecimal(value);
            if (!number.HasValue)
            {
                return null;
            }

            var useSignificantFigures = significantFigures.HasValue && significantFigures.Value > 0
                                        && (significantFiguresFirst || !decimalPlaces.HasValue);

            return useSignificantFigures
                ? ApplySignificantFigures(number.Value, significantFigures.Value)
                : ApplyDecimalPlaces(number, decimalPlaces);
        }

        private static string ApplyDecimalPlaces(decimal? value, int? decimalPlaces)
        {
            if (!value.HasValue)
            {
                return null;
            }

            if (!decimalPlaces.HasValue || decimalPlaces.Value < 0)
            {
                return value.Value.ToString(CultureInfo.InvariantCulture);
            }

            var places = Math.Min(decimalPlaces.Value, MaxDecimalPlaces);
            return Math.Round(value.Value, places, MidpointRounding.AwayFromZero)
                       .ToString("F" + places, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 0.012345 with 3 figures gives "0.0123", 12345 with 2 gives "12000".
        /// </summary>
        private static string ApplySignificantFigures(decimal value, int significantFigures)
        {
            if (value == 0)
            {
                return "0";
            }

            var magnitude = (int)Math.Floor(Math.Log10((double)Math.Abs(value)));
            var places = significantFigures - 1 - magnitude;
            if (places >= 0)
            {
                places = Math.Min(places, MaxDecimalPlaces);
                return Math.Round(value, places, MidpointRounding.AwayFromZero)
                           .ToString("F" + places, CultureInfo.InvariantCulture);
            }

            var factor = (decimal)Math.Pow(10, -places);
            return (Math.Round(value / factor, MidpointRounding.AwayFromZero) * factor)
                .ToString("F0", CultureInfo.InvariantCulture);
        }

        private static decimal? ToDecimal(double? value)
        {
            if (!value.HasValue || double.IsNaN(value.Value) || double.IsInfinity(value.Value)
                || Math.Abs(value.Value) > (double)decimal.MaxValue)
            {
                return null;
            }

            return (decimal)value.Value;
        }
    }
}
