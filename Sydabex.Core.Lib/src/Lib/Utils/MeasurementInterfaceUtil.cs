using System;
using System.Globalization;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Lib.Utils
{
    /// <summary>
    /// What the measurement form shows: visibility of its blocks and buttons and the display
    /// texts of the calculated values. A point whose measurement was marked as not taken shows no
    /// readings and offers no tool selection.
    /// </summary>
    public static class MeasurementInterfaceUtil
    {
        private const decimal PercentDivisor = 100m;

        /// <summary>
        /// A batch is commenced for the employee who commenced it. A batch nobody commenced counts
        /// as commenced once it has a result, so work recorded before is not locked.
        /// </summary>
        public static bool IsCommenced(int? commencedById, int currentEmployeeId, MeasurementBatchResult batchResult)
        {
            return commencedById.HasValue
                ? commencedById.Value == currentEmployeeId
                : batchResult != MeasurementBatchResult.Pending;
        }

        /// <summary>
        /// The acclimation time is in minutes from receipt. Without a receipt date or an
        /// acclimation time there is nothing to wait for.
        /// </summary>
        public static bool IsAcclimated(DateTime? receivedOn, int? acclimationTime, DateTime clientLocalTime)
        {
            if (!receivedOn.HasValue || !acclimationTime.HasValue)
            {
                return true;
            }

            return receivedOn.Value.AddMinutes(acclimationTime.Value) <= clientLocalTime;
        }

        public static bool ReadingsVisible(bool isCommenced, bool isPrimaryToolEnabled, bool measurementToolSelected,
            bool anyAuxiliaryToolSuitable, MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult)
                   && (!isPrimaryToolEnabled || measurementToolSelected || anyAuxiliaryToolSuitable);
        }

        public static bool SelectToolRangeButtonVisible(bool isCommenced, bool hasMeasurementTool, bool toolRangeSelected,
            bool isToolRangesAvailable, MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult) && hasMeasurementTool && !toolRangeSelected && isToolRangesAvailable;
        }

        public static bool SelectToolButtonVisible(bool isCommenced, bool isPrimaryToolEnabled, bool measurementToolSelected,
            bool anyAuxiliaryToolSuitable, MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult) && isPrimaryToolEnabled
                   && !measurementToolSelected && !anyAuxiliaryToolSuitable;
        }

        /// <summary>
        /// With suitable auxiliary tools of the batch, one link chooses the tools of all points.
        /// </summary>
        public static bool MultipleToolsLinkVisible(bool isCommenced, bool isPrimaryToolEnabled,
            bool anyAuxiliaryToolSuitable, MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult) && isPrimaryToolEnabled && anyAuxiliaryToolSuitable;
        }

        public static bool UpdatePrimaryToolButtonVisible(bool isCommenced, bool isPrimaryToolEnabled,
            MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult) && isPrimaryToolEnabled;
        }

        /// <summary>
        /// The secondary tool comes after the primary one, when the set uses a primary tool.
        /// </summary>
        public static bool UpdateSecondaryToolButtonVisible(bool isCommenced, bool isPrimaryToolEnabled,
            bool measurementToolSelected, bool isSecondaryToolEnabled, MeasurementNotTakenResult? notTakenResult)
        {
            return isCommenced && IsTaken(notTakenResult) && isSecondaryToolEnabled
                   && (!isPrimaryToolEnabled || measurementToolSelected);
        }

        public static bool UpdatePrimaryToolBlockVisible(bool isPrimaryToolEnabled, bool measurementToolSelected)
        {
            return isPrimaryToolEnabled && measurementToolSelected;
        }

        public static bool UpdateSecondaryToolBlockVisible(bool isPrimaryToolEnabled, bool measurementToolSelected,
            bool isSecondaryToolEnabled, bool additionalToolSelected)
        {
            return isSecondaryToolEnabled && additionalToolSelected && (!isPrimaryToolEnabled || measurementToolSelected);
        }

        /// <summary>
        /// A set that needs a tool has none, and the batch's auxiliary tools do not cover its tool
        /// type.
        /// </summary>
        public static bool ToolNotSelectedLabelVisible(bool isPrimaryToolEnabled, bool hasMeasurementTool,
            bool isAuxiliaryToolType, MeasurementNotTakenResult? notTakenResult)
        {
            return IsTaken(notTakenResult) && isPrimaryToolEnabled && !hasMeasurementTool && !isAuxiliaryToolType;
        }

        public static bool MeasurementConditionBlockVisible(bool measurementConditionExist)
        {
            return measurementConditionExist;
        }

        public static bool CalculateUncertaintyButtonVisible(bool anySetDisplaysUncertainty)
        {
            return anySetDisplaysUncertainty;
        }

        public static bool SandboxButtonVisible(int? sandboxConditionId)
        {
            return sandboxConditionId.HasValue;
        }

        /// <summary>
        /// The corrected value of a measured reading, shown only when it differs from what was
        /// typed; with digits it is padded to that many decimal places. Empty otherwise.
        /// </summary>
        public static string DisplayCorrectedValue(string originalValue, string correctedValue, int? digits)
        {
            if (!decimal.TryParse(correctedValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var corrected))
            {
                return string.Empty;
            }

            if (decimal.TryParse(originalValue, NumberStyles.Float, CultureInfo.InvariantCulture, out var original)
                && original == corrected)
            {
                return string.Empty;
            }

            return Format(corrected, digits);
        }

        public static bool CorrectedValueVisible(ReadingEntryLogic readingEntryLogic, string displayCorrectedValue)
        {
            return readingEntryLogic == ReadingEntryLogic.Measured && !string.IsNullOrWhiteSpace(displayCorrectedValue);
        }

        /// <summary>
        /// True when the set neither converts nor rounds the value.
        /// </summary>
        public static bool ConversionAndRoundingNotApplied(ConversionLogic? conversionLogic, RoundingType? roundingType)
        {
            return conversionLogic.GetValueOrDefault() == default(ConversionLogic)
                   && roundingType.GetValueOrDefault() == RoundingType.None;
        }

        public static string GetMaxBoundaryString(decimal? maxBoundary, int? decimalPlaces)
        {
            return maxBoundary.HasValue ? Format(maxBoundary.Value, decimalPlaces) : string.Empty;
        }

        public static string GetMinBoundaryString(decimal? minBoundary, int? decimalPlaces)
        {
            return minBoundary.HasValue ? Format(minBoundary.Value, decimalPlaces) : string.Empty;
        }

        /// <summary>
        /// The error a reading may have: the acceptable error percentage of the wider side of the
        /// tolerance around the expected value, e.g. "&lt; 0.05". Empty without an acceptable
        /// error.
        /// </summary>
        public static string GetSpecificationErrorString(decimal min, decimal max, decimal? expectedValue, decimal? acceptableError)
        {
            if (!acceptableError.HasValue)
            {
                return string.Empty;
            }

            var expected = expectedValue.GetValueOrDefault();
            var tolerance = Math.Max(Math.Abs(max - expected), Math.Abs(expected - min));
            return $"< {(tolerance * acceptableError.Value / PercentDivisor).ToString("0.####", CultureInfo.CurrentCulture)}";
        }

        public static string GetFormattedNominalString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedMeanString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedSdString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedCvString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedTarString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedTurString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        public static string GetFormattedPercentOfToleranceString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            decimal? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            return GetFormattedString(conversionLogic, roundingType, (double?)value, valueDecimalPlaces, pointDecimalPlaces, significantFigures);
        }

        /// <summary>
        /// As the limits of the point: without conversion and rounding the point's decimal
        /// places; with significant figures the places the rounding gave (without padded zeros),
        /// or the figures themselves; with other rounding the rounding's or the point's places;
        /// conversion alone shows the value as calculated. A missing value gives an empty text.
        /// </summary>
        private static string GetFormattedString(ConversionLogic? conversionLogic, RoundingType? roundingType,
            double? value, int? valueDecimalPlaces, int? pointDecimalPlaces, int? significantFigures)
        {
            if (!value.HasValue || double.IsNaN(value.Value) || double.IsInfinity(value.Value))
            {
                return string.Empty;
            }

            if (ConversionAndRoundingNotApplied(conversionLogic, roundingType))
            {
                return Format((decimal)value.Value, pointDecimalPlaces);
            }

            if (roundingType == RoundingType.SignificantFigures)
            {
                if (valueDecimalPlaces.HasValue)
                {
                    var places = Math.Min(Math.Max(valueDecimalPlaces.Value, 0), 28);
                    return Math.Round((decimal)value.Value, places, MidpointRounding.AwayFromZero)
                               .ToString("0." + new string('#', Math.Max(places, 1)), CultureInfo.CurrentCulture);
                }

                if (significantFigures.HasValue && significantFigures.Value > 0)
                {
                    return DoubleUtil.ApplyDecimalPlacesToSd(value, null, significantFigures);
                }
            }

            if (roundingType.GetValueOrDefault() != RoundingType.None)
            {
                return Format((decimal)value.Value, valueDecimalPlaces ?? pointDecimalPlaces);
            }

            return Format((decimal)value.Value, valueDecimalPlaces);
        }

        private static bool IsTaken(MeasurementNotTakenResult? notTakenResult)
        {
            return notTakenResult.GetValueOrDefault() == MeasurementNotTakenResult.HasValue;
        }

        /// <summary>
        /// The texts the expected value editor starts from: the test value and the base value it
        /// is added to, both invariant so they parse back. A test value that still equals the
        /// whole expected value (raw text first) has the base value taken off. The set's decimal
        /// places win, then the places typed in the raw text, then significant figures.
        /// </summary>
        public static (string testValueText, string baseValueText) GetExpectedValuePartsAsString(decimal testValue,
            decimal? baseValue, decimal? expectedValue, string expectedValueRaw, int? decimalPlaces, int? significantFigures)
        {
            var testPart = baseValue.GetValueOrDefault() != 0 && testValue == (expectedValueRaw.TryParseNullableDecimal() ?? expectedValue)
                ? testValue - baseValue.Value
                : testValue;

            var places = decimalPlaces ?? DoubleUtil.GetNullableDecimalPlacesCount(expectedValueRaw);
            var testValueText = places.HasValue || !significantFigures.HasValue
                ? DoubleUtil.ApplyDecimalPlacesToExpectedValue(testPart, places)
                : DoubleUtil.ApplyDecimalPlacesToMean((double)testPart, null, significantFigures);

            return (testValueText, baseValue?.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A point is measured on at least one channel, whatever logic combines its channels.
        /// </summary>
        public static int GetChannelCount(int channelCount, MultipleChannelLogic channelsType)
        {
            return channelCount < 1 ? 1 : channelCount;
        }

        private static string Format(decimal value, int? decimalPlaces)
        {
            if (!decimalPlaces.HasValue || decimalPlaces.Value < 0)
            {
                return value.ToString(CultureInfo.CurrentCulture);
            }

            var places = Math.Min(decimalPlaces.Value, 28);
            return Math.Round(value, places, MidpointRounding.AwayFromZero).ToString("F" + places, CultureInfo.CurrentCulture);
        }
    }
}
