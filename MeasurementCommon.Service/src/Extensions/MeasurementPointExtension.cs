/*
 * Copies edits from a MeasurementPointView onto a stored MeasurementPoint and derives its range
 * and nominal values. ApplyChangesFromWeb and ApplyChanges each settle the expected value first
 * and then both call UpdateCommonProperties. That method copies the shared fields, clears the tool
 * range selection when the specification or expected value no longer fits, and leaves
 * DisplayFormat alone while the parameter is unchanged. The remaining helpers set or clear the
 * not-taken and accuracy flags, or read RangeMax/RangeMin and their string and formula forms as
 * one range value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sydabex.Core.Lib.Calculation;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Utils;
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementPointExtension
    {
        /// <summary>
        /// True only when all three not-taken fields hold exactly the values that
        /// ResetNotTakenInformation writes.
        /// </summary>
        public static bool IsNotTakenInformationReset(this MeasurementPoint measurementPoint)
        {
            return !measurementPoint.MeasurementNotTakenResult.HasValue
                     && !measurementPoint.HideFromCertificate
                     && measurementPoint.MeasurementNotTakenReason == null;
        }

        public static void ResetNotTakenInformation(this MeasurementPoint measurementPoint)
        {
            measurementPoint.MeasurementNotTakenReason = null;
            measurementPoint.MeasurementNotTakenResult = null;
            measurementPoint.HideFromCertificate = false;
        }

        public static void SetNotTakenInformation(
            this MeasurementPoint measurementPoint,
            MeasurementNotTakenResult? result,
            bool hideFromCertificate,
            string reason)
        {
            measurementPoint.HideFromCertificate = hideFromCertificate;
            measurementPoint.MeasurementNotTakenResult = result;
            measurementPoint.MeasurementNotTakenReason = reason;
        }

        /// <summary>
        /// The expected value is rebuilt from the form's nominal when none is stored yet, or when
        /// the form brings a nominal that differs from both the stored Nominal and the stored
        /// ExpectedValue. For example, with stored Nominal 10 and ExpectedValue 10, a form nominal
        /// of 12 rebuilds it, while 10 takes the else branch. When hasStandard is true, the stored
        /// tolerance and precision formulas are kept.
        /// </summary>
        public static void ApplyChangesFromWeb(this MeasurementPoint measurementPoint, MeasurementPointView view, int? decimalPlaces, bool replaceExpectedValue = false, bool hasStandard = false)
        {
            if (measurementPoint.ExpectedValue == null
                || (view.Nominal != null
                        && measurementPoint.Nominal != view.Nominal
                        && measurementPoint.ExpectedValue != view.Nominal))
            {
                if (!view.UseExpectedValue)
                {
                    measurementPoint.ExpectedValue = view.Nominal;
                    measurementPoint.ExpectedValueRaw = view.Nominal?.ToString();
                    var expValueRaw = decimalPlaces == null
                        ? measurementPoint.ExpectedValueRaw
                        : view.Nominal.ApplyDecimalPlacesToExpectedValue(decimalPlaces);
                    measurementPoint.OriginalExpectedValue = expValueRaw.TryParseNullableDecimal();
                }
                else
                {
                    measurementPoint.ExpectedValue = view.Nominal;
                    measurementPoint.ExpectedValueRaw = view.Nominal?.ToString();
                    var expValueRaw = decimalPlaces == null
                        ? measurementPoint.ExpectedValueRaw
                        : view.Nominal.ApplyDecimalPlacesToExpectedValue(decimalPlaces);
                    measurementPoint.OriginalExpectedValue = expValueRaw.TryParseNullableDecimal();
                }

                // Lines above have already set ExpectedValue to view.Nominal, so TestValue follows
                // the form's nominal, and the base value is zeroed.
                measurementPoint.TestValue = view.Nominal ?? measurementPoint.ExpectedValue;
                measurementPoint.BaseValue = 0;
                // && binds tighter than ||, so replaceExpectedValue on its own is enough to
                // rewrite the expected value.
                if (measurementPoint.ExpectedValue == null && view.Nominal != null || replaceExpectedValue)
                {
                    measurementPoint.ExpectedValue = view.Nominal;
                    measurementPoint.ExpectedValueRaw = view.Nominal?.ToString();
                    var expValueRaw = decimalPlaces == null
                        ? measurementPoint.ExpectedValueRaw
                        : view.Nominal.ApplyDecimalPlacesToExpectedValue(decimalPlaces);
                    measurementPoint.OriginalExpectedValue = expValueRaw.TryParseNullableDecimal();
                }
            }
            else
            {
                // fix comparison of expected value is different
                if (decimalPlaces != measurementPoint.MeasurementSet?.DecimalPlaces)
                {
                    // OriginalExpectedValue is recomputed only when the requested decimal places
                    // differ from the set's; a missing set compares as null. With raw "1.2345" and
                    // 2 places, "N2" gives "1.23", which becomes the original expected value.
                    var expectedValue = measurementPoint.ExpectedValueRaw.TryParseNullableDecimal();
                    var expValueRaw = decimalPlaces == null ? measurementPoint.ExpectedValueRaw : expectedValue?.ToString($"N{decimalPlaces}");
                    measurementPoint.OriginalExpectedValue = expValueRaw.TryParseNullableDecimal();
                }
            }

            // A last fallback for when no step above produced an original expected value, for
            // instance when the stored raw text does not parse; it is rebuilt from the form's
            // nominal.
            if (measurementPoint.OriginalExpectedValue == null)
            {
                measurementPoint.ExpectedValueRaw = view.Nominal?.ToString();
                var expValueRaw = decimalPlaces == null
                    ? measurementPoint.ExpectedValueRaw
                    : view.Nominal.ApplyDecimalPlacesToExpectedValue(decimalPlaces);
                measurementPoint.OriginalExpectedValue = expValueRaw.TryParseNullableDecimal();
            }

            UpdateCommonProperties(measurementPoint, view);

            if (!hasStandard)
            {
                // to aovid compare certificate with asset data
                measurementPoint.ToleranceMinimumFormula = view.ToleranceMinimumFormula.Coalesce(view.ToleranceMinimum.ToString());
                measurementPoint.ToleranceMaximumFormula = view.ToleranceMaximumFormula.Coalesce(view.ToleranceMaximum.ToString());
                measurementPoint.PrecisionFormula = view.PrecisionFormula.Coalesce(view.Precision.ToString());
            }
        }

        /// <summary>
        /// Fills the expected value only when none is stored, taking the first non-null of the
        /// form's nominal, RangeMax and RangeMin, then the stored nominal; with nominal null and
        /// RangeMax 100, 100 is used. Unlike ApplyChangesFromWeb, it always overwrites the formulas
        /// and also copies DisplayOrder and ConversionMultiplier.
        /// </summary>
        public static void ApplyChanges(this MeasurementPoint measurementPoint, MeasurementPointView view)
        {
            if (measurementPoint.ExpectedValue == null)
            {
                var expValue = view.Nominal ?? view.RangeMax ?? view.RangeMin ?? measurementPoint.Nominal;
                measurementPoint.UpdateOriginalExpectedValue(expValue, null, expValue);
                var expectedValueRaw = expValue.ApplyDecimalPlacesToExpectedValue(null);
                measurementPoint.UpdateExpectedValueRaw(expectedValueRaw);

                // ExpectedValue is set from the form's nominal only if the update calls above left
                // it null.
                if (measurementPoint.ExpectedValue == null && view.Nominal != null)
                    measurementPoint.UpdateExpectedValue(view.Nominal);
            }

            UpdateCommonProperties(measurementPoint, view);
            measurementPoint.ToleranceMinimumFormula = view.ToleranceMinimumFormula.Coalesce(view.ToleranceMinimum.ToString());
            measurementPoint.ToleranceMaximumFormula = view.ToleranceMaximumFormula.Coalesce(view.ToleranceMaximum.ToString());
            measurementPoint.PrecisionFormula = view.PrecisionFormula.Coalesce(view.Precision.ToString());
            measurementPoint.DisplayOrder = view.DisplayOrder;
            measurementPoint.ConversionMultiplier = view.ConversionMultiplier;
        }

        private static void UpdateCommonProperties(this MeasurementPoint measurementPoint, MeasurementPointView view)
        {
            // The tool tolerance bounds and the old ParameterId are read before the fields below
            // are overwritten. If there is no tool range list, min and max are null, and
            // comparisons against them are false.
            var min = measurementPoint.MeasurementPointToolRanges?.Min(item => item.ToolTolerance.Minimum);
            var max = measurementPoint.MeasurementPointToolRanges?.Max(item => item.ToolTolerance.Maximum);
            var previousParameterId = measurementPoint.ParameterId;

            // A specification counts as new only while a tool range is selected, and then when the
            // parameter changed or the nominal is missing or lies outside the tolerance bounds.
            // With bounds 0 to 10, a nominal of 12 marks it new, and the selection is cleared
            // further down.
            bool isSpecificationNew;
            if (measurementPoint.ToolRangeSelected)
            {
                if (measurementPoint.ParameterId == view.ParameterId)
                {
                    // Checking if any field from Specification was changed
                    isSpecificationNew = view.Nominal == null || view.Nominal > max || view.Nominal < min;
                }
                else
                {
                    isSpecificationNew = true;
                }
            }
            else
            {
                isSpecificationNew = false;
            }

            measurementPoint.SpecificationName = view.SpecificationName;

            measurementPoint.RangeMin = view.RangeMinToApply;
            measurementPoint.RangeMinString = view.RangeMinToApplyString;
            measurementPoint.RangeMinFormula = view.RangeMinFormula;
            measurementPoint.RangeMax = view.RangeMaxToApply;
            measurementPoint.RangeMaxString = view.RangeMaxToApplyString;
            measurementPoint.RangeMaxFormula = view.RangeMaxFormula;
            measurementPoint.Nominal = view.Nominal;
            measurementPoint.NominalRaw = view.Nominal;
            measurementPoint.NominalString = view.NominalString;
            measurementPoint.DecimalPlaces = view.DecimalPlaces;
            measurementPoint.UnitOfMeasure = view.UnitOfMeasure;
            measurementPoint.ParameterId = view.ParameterId;
            measurementPoint.Tolerance = view.CreateToleranceWithoutMinMax();
            measurementPoint.ToleranceMinimumRaw = view.GetToleranceMinimumRaw();
            measurementPoint.ToleranceMaximumRaw = view.GetToleranceMaximumRaw();
            if (isSpecificationNew) measurementPoint.ToolRangeSelected = false;
            measurementPoint.Resolution = view.Resolution;
            measurementPoint.ParameterName = view.ParameterName;
            // The stored display format is kept while the parameter is unchanged and taken from
            // the form once the parameter changes, comparing with the ParameterId held before the update above.
            measurementPoint.DisplayFormat = previousParameterId == view.ParameterId
                ? measurementPoint.DisplayFormat : view.DisplayFormat;

            measurementPoint.IsMultiTolerance = view.IsMultiTolerance;
            // Negative reading counts become 1, while zero is kept as given.
            measurementPoint.Readings = view.Readings < 0 ? 1 : view.Readings;
            measurementPoint.ChannelsType = view.ChannelsType;
            measurementPoint.ChannelCount = MeasurementInterfaceUtil.GetChannelCount(
                view.ChannelCount, view.ChannelsType);
            measurementPoint.ToleranceType = view.ToleranceType;
            measurementPoint.ToleranceMode = view.ToleranceMode;
            measurementPoint.ToleranceUnit = view.ToleranceUnit;
            measurementPoint.PrecisionType = view.PrecisionType;

            var expectedValue = MeasurementMath.GetExpectedValue(
                measurementPoint.Nominal, measurementPoint.ExpectedValue, view.UseExpectedValue);

            // If the expected value falls outside the combined tool range, for example 7 against
            // ranges spanning 0 to 5, the selection is reset. Null bounds or a null expected value
            // compare false and keep it.
            var minToolRangeMin = measurementPoint.MeasurementPointToolRanges?.Min(item => item.ToolRangeMin);
            var maxToolRangeMax = measurementPoint.MeasurementPointToolRanges?.Max(item => item.ToolRangeMax);

            // if expected value is out of the tool range, then invalidate tool range
            if (expectedValue < minToolRangeMin || expectedValue > maxToolRangeMax)
            {
                ResetSelectedToolRange(measurementPoint);
            }

            measurementPoint.AssetRangeId = view.AssetRangeId;

            measurementPoint.SpecificationMode = view.SpecificationMode;
        }

        /// <summary>
        /// Clears only the selection flags and secondary availability; IsToolRangesAvailable and
        /// the mode fields are reset by ClearAccuracyFields instead.
        /// </summary>
        public static void ResetSelectedToolRange(this MeasurementPoint mPoint)
        {
            mPoint.IsSecondaryToolRangesAvailable = false;
            mPoint.ToolRangeSelected = false;
            mPoint.ToolSecondaryRangeSelected = false;
        }

        public static void ClearAccuracyFields(this MeasurementPoint mPoint)
        {
            mPoint.ToolRangeSelected = false;
            mPoint.ToolSecondaryRangeSelected = false;
            mPoint.IsToolRangesAvailable = false;
            mPoint.IsSecondaryToolRangesAvailable = false;
            mPoint.SpecificationMode = SpecificationMode.None;
            mPoint.ToleranceMode = ToleranceMode.None;
            mPoint.ToleranceUnit = ToleranceUnit.None;
        }

        /// <summary>
        /// Returns the range when it is above the nominal; with Nominal 5 and RangeMax 10 it gives
        /// 10. A null nominal makes the comparison false, so null is returned even when a range
        /// exists.
        /// </summary>
        public static decimal? GetNominal(this MeasurementPoint measurementPoint)
        {
            var nominal = measurementPoint.Nominal;
            var range = measurementPoint.Range();
            return range > nominal ? range : nominal;
        }

        /// <summary>
        /// Order of preference: RangeMax, RangeMin, then RangeMaxFormula and RangeMinFormula when
        /// they parse as invariant-culture decimals. With both numbers null and RangeMaxFormula
        /// "2.5" the result is 2.5, while a non-numeric formula gives null.
        /// </summary>
        public static decimal? Range(this MeasurementPoint measurementPoint)
        {
            return measurementPoint.RangeMax
                   ?? measurementPoint.RangeMin
                   ?? (decimal.TryParse(measurementPoint.RangeMaxFormula, NumberStyles.Any, CultureInfo.InvariantCulture, out var value1) ? value1 : (decimal?)null)
                   ?? (decimal.TryParse(measurementPoint.RangeMinFormula, NumberStyles.Any, CultureInfo.InvariantCulture, out var value2) ? value2 : (decimal?)null)

                   ?? measurementPoint.RangeMax
                   ?? measurementPoint.RangeMin;
        }

        /// <summary>
        /// Prefers non-blank range strings, then numeric formula text as written, then RangeMax or
        /// RangeMin printed with up to eight decimals and no trailing zeros, so 1.50 becomes "1.5".
        /// </summary>
        public static string RangeString(this MeasurementPoint measurementPoint)
        {
            return (measurementPoint.RangeMaxString.IsNotNullOrWhiteSpace() ? measurementPoint.RangeMaxString : null)
                   ?? (measurementPoint.RangeMinString.IsNotNullOrWhiteSpace() ? measurementPoint.RangeMinString : null)
                   ?? (decimal.TryParse(measurementPoint.RangeMaxFormula, NumberStyles.Any, CultureInfo.InvariantCulture, out var value1) ? measurementPoint.RangeMaxFormula : null)
                   ?? (decimal.TryParse(measurementPoint.RangeMinFormula, NumberStyles.Any, CultureInfo.InvariantCulture, out var value2) ? measurementPoint.RangeMinFormula : null)
                   ?? (measurementPoint.RangeMax ?? measurementPoint.RangeMin)?.ToString("0.########");
        }

        public static string GetNominalString(this MeasurementPoint measurementPoint)
        {
            return measurementPoint.NominalString.Coalesce(measurementPoint.RangeString());
        }

        /// <summary>
        /// Each Id appears once, however many points share it.
        /// </summary>
        public static int[] SelectMeasurementPointIds(this IEnumerable<MeasurementPoint> measurements)
        {
            return measurements.Select(item => item.Id).Distinct().ToArray();
        }
    }
}
