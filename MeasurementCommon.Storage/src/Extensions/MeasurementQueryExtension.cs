/*
 * Turns a query of measurements into the two shapes the measurement calculation works with: the
 * stored result columns of each measurement, and the point, set, tolerance, field and conversion
 * data needed to calculate it. Both public methods only add a Select, so filters, ordering or
 * paging applied to the query beforehand carry through, and nothing is read until the caller
 * enumerates the result. Several values, such as the set id, the parameter and the asset, are
 * reached by navigating from the measurement to its point, set or order item rather than read from
 * the measurement row itself.
 */
using System.Collections.Generic;
using System.Linq;
using MeasurementCommon.Domain.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Model;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Models.Measurements;

namespace MeasurementCommon.Storage.Extensions
{
    /// <summary>
    /// Neither method filters, so the result has exactly one model per measurement of the incoming
    /// query. In SelectMeasurementFormInfo, each of the seven conversion rules reads the set
    /// columns that share one prefix (Reading, MeanValue, SdValue, CvValue, Tol, Tur, Tar), and
    /// only the reading rule sets no ConversionLogic.
    /// </summary>
    public static class MeasurementQueryExtension
    {
        /// <summary>
        /// The stored results of each measurement, as the calculation reads and writes them.
        /// </summary>
        public static IQueryable<MeasurementModel> SelectMeasurementModel(this IQueryable<Measurement> query)
        {
            // Each property is copied under the same name, except MeasurementSetId, which is taken
            // from the measurement's point. A property added to both Measurement and
            // MeasurementModel also has to be listed here; otherwise it keeps its default value in
            // every query that uses this projection.
            return query.Select(item => new MeasurementModel
            {
                Id = item.Id,
                Values = item.Values,
                ValuesDecimalPlaces = item.ValuesDecimalPlaces,
                ValuesErrors = item.ValuesErrors,
                Mean = item.Mean,
                MeanRaw = item.MeanRaw,
                MeanErrors = item.MeanErrors,
                MeanDecimalPlaces = item.MeanDecimalPlaces,
                Hysteresis = item.Hysteresis,
                SD = item.SD,
                SDRaw = item.SDRaw,
                SDErrors = item.SDErrors,
                SDDecimalPlaces = item.SDDecimalPlaces,
                CV = item.CV,
                CVRaw = item.CVRaw,
                CVErrors = item.CVErrors,
                CVDecimalPlaces = item.CVDecimalPlaces,
                CMC = item.CMC,
                CMCComments = item.CMCComments,
                TOL = item.TOL,
                TOLRaw = item.TOLRaw,
                TOLErrors = item.TOLErrors,
                TOLDecimalPlaces = item.TOLDecimalPlaces,
                Range = item.Range,
                Delta = item.Delta,
                MU = item.MU,
                TUR = item.TUR,
                TURRaw = item.TURRaw,
                TURErrors = item.TURErrors,
                TURDecimalPlaces = item.TURDecimalPlaces,
                TAR = item.TAR,
                TARRaw = item.TARRaw,
                TARErrors = item.TARErrors,
                TARDecimalPlaces = item.TARDecimalPlaces,
                MaxValue = item.MaxValue,
                MinValue = item.MinValue,
                Error = item.Error,
                LabMU = item.LabMU,
                GuardBandIsValid = item.GuardBandIsValid,
                GuardBandResult = item.GuardBandResult,
                GuardBandString = item.GuardBandString,
                GuardBandMin = item.GuardBandMin,
                GuardBandMax = item.GuardBandMax,
                CalculatedUncertainty = item.CalculatedUncertainty,
                DisplayUncertainty = item.DisplayUncertainty,
                AccuracyClass = item.AccuracyClass,
                AccuracyClassMin = item.AccuracyClassMin,
                AccuracyClassMax = item.AccuracyClassMax,
                Result = item.Result,
                Channel = item.Channel,
                UpdatedById = item.UpdatedById,
                UpdatedBy = item.UpdatedBy,
                UpdatedOn = item.UpdatedOn,
                UpdatedOnUtc = item.UpdatedOnUtc,
                MeasurementBatchId = item.MeasurementBatchId,
                MeasurementPointId = item.MeasurementPointId,
                MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                ServiceOrderItemId = item.ServiceOrderItemId,
                MeasurementConditionId = item.MeasurementConditionId,
                UncertaintyBudgetId = item.UncertaintyBudgetId
            });
        }

        /// <summary>
        /// What the calculation of each measurement needs from its point and set: readings and
        /// their entry logic, expected value, tolerances, fields, tool ranges and the conversion
        /// rules of the set.
        /// </summary>
        public static IQueryable<MeasurementFormInfo> SelectMeasurementFormInfo(this IQueryable<Measurement> query)
        {
            // UncertaintyBudgetId and DecimalPlaces take the measurement's or the point's own
            // value and fall back to the point's or the set's value. CalculatedExpectedValue uses
            // ExpectedValue only when the set has UseExpectedValue on and the point has a value.
            // For example, with ExpectedValue 10.02 and Nominal 10 it is 10.02, but it is 10 when
            // the flag is off or ExpectedValue is null. The top-level Precision comes from the
            // point's own tolerance. Each tolerance entry takes its precision, bounds and
            // resolution count from its linked tolerance, and its raw bounds and evaluation order
            // from the link row.
            return query.Select(item => new MeasurementFormInfo
            {
                MeasurementId = item.Id,
                MeasurementPointId = item.MeasurementPointId,
                MeasurementSetId = item.MeasurementPoint.MeasurementSetId,
                MeasurementBatchId = item.MeasurementBatchId,
                ServiceOrderItemId = item.ServiceOrderItemId,
                AssetId = item.ServiceOrderItem.AssetServiceRecord.AssetId,
                ParameterId = item.MeasurementPoint.ParameterId,
                UncertaintyBudgetId = item.UncertaintyBudgetId ?? item.MeasurementPoint.UncertaintyBudgetId,
                LinkedMeasurementPointId = item.MeasurementPoint.LinkedMeasurementPointId,
                ReferenceStandardToolId = item.MeasurementPoint.MeasurementTool.ToolId,
                MeasurementName = item.MeasurementPoint.MeasurementSet.MeasurementName,
                MeasurementPointName = item.MeasurementPoint.SpecificationName,
                Readings = item.MeasurementPoint.Readings,
                Nominal = item.MeasurementPoint.Nominal,
                ExpectedValue = item.MeasurementPoint.ExpectedValue,
                UseExpectedValue = item.MeasurementPoint.MeasurementSet.UseExpectedValue,
                CalculatedExpectedValue = item.MeasurementPoint.MeasurementSet.UseExpectedValue && item.MeasurementPoint.ExpectedValue != null
                    ? (double?)item.MeasurementPoint.ExpectedValue
                    : (double?)item.MeasurementPoint.Nominal,
                DecimalPlaces = item.MeasurementPoint.DecimalPlaces ?? item.MeasurementPoint.MeasurementSet.DecimalPlaces,
                DecimalPlacesLogic = item.MeasurementPoint.MeasurementSet.DecimalPlacesLogic,
                Precision = item.MeasurementPoint.Tolerance.Precision,
                MaxHysteresis = item.MeasurementPoint.MeasurementSet.MaxHysteresis,
                MinHysteresis = item.MeasurementPoint.MeasurementSet.MinHysteresis,
                ReadingEntryLogic = item.MeasurementPoint.MeasurementSet.ReadingEntryLogic,
                ReadingEntryMath = item.MeasurementPoint.MeasurementSet.ReadingEntryMath,
                DoubleSubstitutionSequence = item.MeasurementPoint.MeasurementSet.DoubleSubstitutionSequence,
                TrackEnvironmentConditionsSeparately = item.MeasurementPoint.MeasurementSet.TrackEnvironmentConditionsSeparately,
                ToolRangeIds = item.MeasurementPoint.MeasurementPointToolRanges.Select(range => range.ToolRangeId).ToArray(),
                MeasurementFormTolerances = item.MeasurementPoint.MeasurementPointTolerances
                    .Select(tolerance => new MeasurementPointToleranceModel
                    {
                        MeasurementPointId = tolerance.MeasurementPointId,
                        MeasurementPointToleranceId = tolerance.Id,
                        Precision = tolerance.Tolerance.Precision,
                        AccuracyClass = tolerance.AccuracyClass,
                        EvaluationOrder = tolerance.EvaluationOrder,
                        ResolutionCount = tolerance.Tolerance.ResolutionCount,
                        ToleranceMaximum = tolerance.Tolerance.Maximum,
                        ToleranceMinimum = tolerance.Tolerance.Minimum,
                        ToleranceMinimumRaw = tolerance.MinimumRaw,
                        ToleranceMaximumRaw = tolerance.MaximumRaw
                    }).ToList(),
                // The set's fields are read whole and those of other points are dropped in memory:
                // SQLite has no APPLY for a filter on the outer row.
                MeasurementFormFields = FieldsOfPoint(item.MeasurementPoint.MeasurementSet.MeasurementFields
                    .Select(field => new MeasurementFieldView { MeasurementPointId = field.MeasurementPointId, FieldId = field.FieldId, Value = field.Value })
                    .ToList(), item.MeasurementPointId),
                ReadingConversionRule = new MeasurementConversionRule
                {
                    RuleExpression = item.MeasurementPoint.MeasurementSet.ReadingRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.ReadingRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.ReadingRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.ReadingRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.ReadingRoundingShift
                },
                MeanValueConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.MeanValueConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.MeanValueRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.MeanValueRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.MeanValueRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.MeanValueRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.MeanValueRoundingShift
                },
                StandardDeviationConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.SdValueConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.SdValueRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.SdValueRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.SdValueRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.SdValueRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.SdValueRoundingShift
                },
                CoefficientOfVariationConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.CvValueConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.CvValueRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.CvValueRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.CvValueRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.CvValueRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.CvValueRoundingShift
                },
                TolConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.TolConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.TolRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.TolRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.TolRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.TolRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.TolRoundingShift
                },
                TurConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.TurConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.TurRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.TurRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.TurRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.TurRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.TurRoundingShift
                },
                TarConversionRule = new MeasurementConversionRule
                {
                    ConversionLogic = item.MeasurementPoint.MeasurementSet.TarConversionLogic,
                    RuleExpression = item.MeasurementPoint.MeasurementSet.TarRuleExpression,
                    RoundingType = item.MeasurementPoint.MeasurementSet.TarRoundingType,
                    RoundingMethod = item.MeasurementPoint.MeasurementSet.TarRoundingMethod,
                    RoundingParameter = item.MeasurementPoint.MeasurementSet.TarRoundingParameter,
                    RoundingShift = item.MeasurementPoint.MeasurementSet.TarRoundingShift
                }
            });
        }

        /// <summary>
        /// The fields of the whole set and those of the given point.
        /// </summary>
        private static List<MeasurementFieldView> FieldsOfPoint(List<MeasurementFieldView> fields, int measurementPointId)
        {
            // A field without a MeasurementPointId belongs to the whole set and is kept for every
            // point, alongside the point's own fields. For example, fields for points null, 5 and
            // 7 give, for point 5, the null and 5 entries in their original order; an empty list
            // gives an empty list.
            return fields.Where(field => field.MeasurementPointId == null || field.MeasurementPointId == measurementPointId).ToList();
        }
    }
}
