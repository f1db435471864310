/*
 * Converts temperature and pressure readings between units through a pivot unit: Celsius for
 * temperature and hectopascal for pressure. Convert picks the To/From pair by factor, and each
 * side normalizes the unit name first, with a blank or null unit counting as the pivot. If either
 * unit is unknown, or the factor is of another kind, Convert returns the input value unchanged
 * rather than null. The public From methods also produce the limits in
 * EnvironmentFactorValidRange.
 */
namespace Sydabex.Core.Lib.EnvFactorUom
{
    using System;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Units of measure of the environment factors: temperature ("C", "F", "K") and pressure
    /// ("mbar", "hPa", "kPa", "Pa", "psi", "mmHg", "inHg"). Unit names are matched without case.
    /// </summary>
    public static class EnvironmentFactorUomConverter
    {
        /// <summary>
        /// A factor's value in another of its units, e.g. 21.5 C is 70.7 F; the value as it is for
        /// a factor of another kind or a unit not known.
        /// </summary>
        public static decimal? Convert(EnvironmentFactors factorId, decimal? value, string fromUom, string toUom)
        {
            if (!value.HasValue) return null;

            double? result = null;
            switch (factorId)
            {
                case EnvironmentFactors.Temperature:
                    // Example: 70.7 F gives (70.7 - 32) * 5 / 9 = 21.5 C, and FromCelsius to "K"
                    // then adds 273.15 to give 294.65.
                    var celsius = ToCelsius((double)value.Value, fromUom);
                    result = celsius.HasValue ? FromCelsius(celsius.Value, toUom) : null;
                    break;
                case EnvironmentFactors.Pressure:
                    var hectopascal = ToHectopascal((double)value.Value, fromUom);
                    result = hectopascal.HasValue ? FromHectopascal(hectopascal.Value, toUom) : null;
                    break;
            }

            // The math runs in double and is cast back to decimal, so the result may differ
            // slightly from exact decimal arithmetic.
            return result.HasValue ? (decimal)result.Value : value;
        }

        public static double? ToCelsius(double value, string uom)
        {
            switch (Normalize(uom))
            {
                case "":
                case "C":
                    return value;
                case "F":
                    return (value - 32) * 5 / 9;
                case "K":
                    return value - 273.15;
                default:
                    return null;
            }
        }

        public static double? FromCelsius(double value, string uom)
        {
            switch (Normalize(uom))
            {
                case "":
                case "C":
                    return value;
                case "F":
                    return value * 9 / 5 + 32;
                case "K":
                    return value + 273.15;
                default:
                    return null;
            }
        }

        public static double? ToHectopascal(double value, string uom)
        {
            // The factor is the unit's size in hPa; for example, 14.7 psi * 68.9475729 is about
            // 1013.5 hPa.
            var factor = HectopascalPerUnit(uom);

            return factor.HasValue ? value * factor.Value : (double?)null;
        }

        public static double? FromHectopascal(double value, string uom)
        {
            var factor = HectopascalPerUnit(uom);

            // Dividing by the same factor inverts ToHectopascal: 1013.25 hPa / 10 = 101.325 kPa.
            return factor.HasValue ? value / factor.Value : (double?)null;
        }

        private static double? HectopascalPerUnit(string uom)
        {
            switch (Normalize(uom))
            {
                // A blank unit is taken as hPa, just as a blank temperature unit is taken as
                // Celsius.
                case "":
                case "MBAR":
                case "HPA":
                    return 1;
                case "KPA":
                    return 10;
                case "PA":
                    return 0.01;
                case "PSI":
                    return 68.9475729;
                case "MMHG":
                    return 1.33322387;
                case "INHG":
                    return 33.8638866;
                default:
                    return null;
            }
        }

        private static string Normalize(string uom)
        {
            // Dropping the degree sign and upper-casing lets "°F", " f " and "F" all match "F",
            // and "hPa" match "HPA".
            return (uom ?? string.Empty).Replace("°", string.Empty).Trim().ToUpperInvariant();
        }
    }
}
