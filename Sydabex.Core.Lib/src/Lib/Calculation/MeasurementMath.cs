namespace Sydabex.Core.Lib.Calculation
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Sydabex.Core.Lib.Enums;

    /// <summary>
    /// Calibration arithmetic of a measurement point: expected value, tolerance limits, allowed
    /// spread of the readings (from precision), adjustment threshold and the display strings of
    /// the limits.
    /// </summary>
    public static class MeasurementMath
    {
        private const decimal PercentDivisor = 100m;
        private const decimal PpmDivisor = 1000000m;

        /// <summary>
        /// The test accuracy ratio a reference is expected to reach; below it the adjustment
        /// threshold is reduced in proportion.
        /// </summary>
        private const double RequiredTur = 4d;

        /// <summary>
        /// The expected value when the set uses it and the point has one; the nominal otherwise.
        /// </summary>
        public static decimal? GetExpectedValue(decimal? nominal, decimal? expectedValue, bool useExpectedValue)
        {
            return useExpectedValue && expectedValue.HasValue ? expectedValue : nominal;
        }

        /// <summary>
        /// Expected value from the test value and the base value the test is applied on. No test
        /// value gives no expected value; a missing base value counts as zero.
        /// </summary>
        public static decimal? CalculateExpectedValue(decimal? testValue, decimal? baseValue)
        {
            if (!testValue.HasValue) return null;

            return testValue.Value + baseValue.GetValueOrDefault();
        }

        /// <summary>
        /// Lower and upper limit of a reading around the expected value. Range tolerances are the
        /// limits themselves; the other kinds are distances below and above the expected value,
        /// in the unit of measure (Absolute, PpmPlus, or any kind with ToleranceUnit.Absolute), in
        /// percent (PlusMinusPercentage, MhoStandard) or in ppm (Ppm, PlusMinusPpm) of the expected
        /// value. The plus/minus kinds also widen both limits by ResolutionCount resolutions.
        /// </summary>
        public static (decimal min, decimal max) MeasurementMinMaxOld(decimal? expectedValue, decimal? toleranceMin, decimal? toleranceMax,
            ToleranceType toleranceType, ToleranceMode toleranceMode, ToleranceUnit toleranceUnit, decimal resolutionCount, decimal? resolution)
        {
            var expected = expectedValue.GetValueOrDefault();

            if (toleranceType == ToleranceType.Range)
            {
                return (toleranceMin ?? expected, toleranceMax ?? expected);
            }

            if (toleranceType == ToleranceType.None)
            {
                return (expected, expected);
            }

            var below = ToleranceDistance(expected, Math.Abs(toleranceMin.GetValueOrDefault()), toleranceType, toleranceUnit);
            var above = ToleranceDistance(expected, Math.Abs(toleranceMax.GetValueOrDefault()), toleranceType, toleranceUnit);

            if (toleranceType == ToleranceType.PlusMinusPercentage || toleranceType == ToleranceType.PlusMinusPpm)
            {
                var resolutionPart = resolutionCount * resolution.GetValueOrDefault();
                below += resolutionPart;
                above += resolutionPart;
            }

            return (expected - below, expected + above);
        }

        private static decimal ToleranceDistance(decimal expected, decimal tolerance, ToleranceType toleranceType, ToleranceUnit toleranceUnit)
        {
            if (toleranceUnit == ToleranceUnit.Absolute) return tolerance;

            switch (toleranceType)
            {
                case ToleranceType.PlusMinusPercentage:
                case ToleranceType.MhoStandard:
                    return Math.Abs(expected) * tolerance / PercentDivisor;
                case ToleranceType.PlusMinusPpm:
                case ToleranceType.Ppm:
                    return Math.Abs(expected) * tolerance / PpmDivisor;
                default:
                    return tolerance;
            }
        }

        /// <summary>
        /// Lowest value the point's scale has to show: the lower limit, the set's acceptable
        /// minimum, the expected value and the mean, whichever is smallest.
        /// </summary>
        public static decimal? MinBoundary(decimal roundedMin, decimal? acceptableMin, decimal? expectedValue, double? mean)
        {
            return BoundaryCandidates(roundedMin, acceptableMin, expectedValue, mean).Min();
        }

        /// <summary>
        /// Highest value the point's scale has to show: the upper limit, the set's acceptable
        /// maximum, the expected value and the mean, whichever is largest.
        /// </summary>
        public static decimal? MaxBoundary(decimal roundedMax, decimal? acceptableMax, decimal? expectedValue, double? mean)
        {
            return BoundaryCandidates(roundedMax, acceptableMax, expectedValue, mean).Max();
        }

        private static decimal[] BoundaryCandidates(decimal limit, decimal? acceptable, decimal? expectedValue, double? mean)
        {
            var meanValue = mean.HasValue && !double.IsNaN(mean.Value) && !double.IsInfinity(mean.Value) ? (decimal?)mean.Value : null;

            return new[] { (decimal?)limit, acceptable, expectedValue, meanValue }
                .Where(item => item.HasValue)
                .Select(item => item.Value)
                .ToArray();
        }

        /// <summary>
        /// Largest standard deviation the readings may have: the precision itself, or for
        /// percent precision that percentage of the expected value. Null without a precision.
        /// </summary>
        public static decimal? GetMaxAllowedSd(decimal? expectedValue, decimal? precision, PrecisionType precisionType)
        {
            if (!precision.HasValue) return null;

            switch (precisionType)
            {
                case PrecisionType.Absolute:
                case PrecisionType.ToolUnit:
                    return precision;
                case PrecisionType.Percent:
                    return Math.Abs(expectedValue.GetValueOrDefault()) * precision.Value / PercentDivisor;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Largest coefficient of variation (SD / expected value, in percent) the readings may
        /// have. Null without a precision, or when an absolute precision meets a zero expected
        /// value.
        /// </summary>
        public static decimal? GetMaxAllowedCv(decimal? expectedValue, decimal? precision, PrecisionType precisionType)
        {
            if (!precision.HasValue) return null;

            switch (precisionType)
            {
                case PrecisionType.Percent:
                    return precision;
                case PrecisionType.Absolute:
                case PrecisionType.ToolUnit:
                    var expected = Math.Abs(expectedValue.GetValueOrDefault());
                    return expected == 0 ? (decimal?)null : precision.Value / expected * PercentDivisor;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Largest spread (highest minus lowest reading) allowed: the readings may lie the
        /// allowed deviation on either side, so twice that deviation.
        /// </summary>
        public static decimal? GetMaxAllowedRange(decimal? expectedValue, decimal? precision, PrecisionType precisionType)
        {
            return GetMaxAllowedSd(expectedValue, precision, precisionType) * 2;
        }

        /// <summary>
        /// Largest difference allowed between two readings of a pair (delta): the allowed
        /// deviation.
        /// </summary>
        public static decimal? GetMaxAllowedDelta(decimal? expectedValue, decimal? precision, PrecisionType precisionType)
        {
            return GetMaxAllowedSd(expectedValue, precision, precisionType);
        }

        /// <summary>
        /// The mean lies within the limits (both inclusive).
        /// </summary>
        public static bool IsValidMean(double mean, decimal min, decimal max)
        {
            return mean >= (double)min && mean <= (double)max;
        }

        /// <summary>
        /// The standard deviation does not exceed the allowed one. With fewer than two readings,
        /// or without a precision, there is nothing to exceed.
        /// </summary>
        public static bool IsValidSd(int readingCount, double sd, decimal? expectedValue, decimal? precision, PrecisionType precisionType)
        {
            if (readingCount < 2) return true;

            var maxAllowedSd = GetMaxAllowedSd(expectedValue, precision, precisionType);

            return !maxAllowedSd.HasValue || sd <= (double)maxAllowedSd.Value;
        }

        /// <summary>
        /// Adjustment is required when the set asks for it and has a threshold.
        /// </summary>
        public static bool IsAdjustmentRequired(decimal? adjustmentThreshold, bool requireAdjustment)
        {
            return requireAdjustment && adjustmentThreshold.HasValue;
        }

        /// <summary>
        /// The set's adjustment threshold (percent of tolerance). When the reference reaches less
        /// than the required 4:1 test accuracy ratio the threshold is reduced in proportion, so
        /// the uncertainty of a weaker reference is not spent on the unit under test.
        /// </summary>
        public static decimal? GetAdjustmentThreshold(decimal? adjustmentThreshold, double? tur)
        {
            if (!adjustmentThreshold.HasValue) return null;

            if (!tur.HasValue || tur.Value <= 0 || tur.Value >= RequiredTur) return adjustmentThreshold;

            return adjustmentThreshold.Value * (decimal)(tur.Value / RequiredTur);
        }

        /// <summary>
        /// "min - max" with the given decimal places, or as stored without them.
        /// </summary>
        public static string GetMinMaxString(decimal min, decimal max, int? decimalPlaces)
        {
            return $"{FormatLimit(min, decimalPlaces)} - {FormatLimit(max, decimalPlaces)}";
        }

        /// <summary>
        /// "min - max" rounded to the decimal places that the significant figures give, without
        /// zeros padded beyond them.
        /// </summary>
        public static string GetMinMaxStringSignificant(decimal min, decimal max, int? decimalPlaces)
        {
            return $"{FormatSignificant(min, decimalPlaces)} - {FormatSignificant(max, decimalPlaces)}";
        }

        private static string FormatLimit(decimal value, int? decimalPlaces)
        {
            return decimalPlaces.HasValue && decimalPlaces.Value >= 0
                ? value.ToString("F" + decimalPlaces.Value, CultureInfo.CurrentCulture)
                : value.ToString(CultureInfo.CurrentCulture);
        }

        private static string FormatSignificant(decimal value, int? decimalPlaces)
        {
            if (!decimalPlaces.HasValue || decimalPlaces.Value < 0) return value.ToString(CultureInfo.CurrentCulture);

            var places = Math.Min(decimalPlaces.Value, 28);

            return Math.Round(value, places, MidpointRounding.AwayFromZero).ToString("0." + new string('#', Math.Max(places, 1)), CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// How the tolerance of a point is expressed, for report headers: its unit and whether it
        /// lies on both sides of the expected value.
        /// </summary>
        public static string GetToleranceTypeString(ToleranceType toleranceType, ToleranceMode toleranceMode, ToleranceUnit toleranceUnit, string unitOfMeasure)
        {
            var unit = toleranceUnit == ToleranceUnit.Absolute ? unitOfMeasure : null;

            switch (toleranceType)
            {
                case ToleranceType.Absolute:
                    return $"± {unitOfMeasure}";
                case ToleranceType.Range:
                    return unitOfMeasure;
                case ToleranceType.PlusMinusPercentage:
                    return $"± {unit ?? "%"}";
                case ToleranceType.PlusMinusPpm:
                    return $"± {unit ?? "ppm"}";
                case ToleranceType.Ppm:
                    return unit ?? "ppm";
                case ToleranceType.PpmPlus:
                    return $"ppm + {unitOfMeasure}";
                case ToleranceType.MhoStandard:
                    return unit ?? "%";
                default:
                    return string.Empty;
            }
        }
    }
}
