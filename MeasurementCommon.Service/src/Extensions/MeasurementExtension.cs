/*
 * Extension methods that change measurement entities in memory. They clear computed results and
 * specification fields so that measurements, points, sets, batches and conditions can be reused.
 * They copy condition factor values from a sandbox condition or from descriptors, and they assign
 * primary or additional tools to measurement points. ApplyToolAsync links several steps: it picks
 * a tool id from the preferences, gets a measurement tool through a delegate the caller supplies,
 * and writes that tool's id onto the points through UpdateMeasurementToolId.
 * SelectMeasurementsBySelectionScopeAsync widens a point list to a chosen scope, and the two
 * ordering helpers sort points for the two hysteresis passes.
 */
using MeasurementCommon.Domain.Models.Companies;
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Domain.Models.Tools;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Service.Models.Measurements;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Helpers;
using Sydabex.Core.Lib.Measurements.ToolRange;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.ValueObjects;
using Sydabex.Core.Shared.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementExtension
    {
        /// <summary>
        /// Sets only the three audit fields, using the values exactly as passed; the time is not
        /// converted or checked.
        /// </summary>
        public static void UpdateTechnician(this Measurement measurement, int updatedById, string updatedBy, DateTime updatedOn)
        {
            measurement.UpdatedBy = updatedBy;
            measurement.UpdatedOn = updatedOn;
            measurement.UpdatedById = updatedById;
        }

        /// <summary>
        /// Clears every computed value, including raw values and error lists, and sets Result back
        /// to Pending so the measurement can be taken again. It also unlocks the uncertainty budget
        /// and drops its id. Point-level inputs such as Nominal or Tolerance are left alone;
        /// ResetSpecifications on MeasurementPoint clears those.
        /// </summary>
        public static void ResetMeasurementData(this Measurement measurement)
        {
            measurement.Values = null;
            measurement.ValuesErrors = null;
            measurement.Mean = null;
            measurement.MeanRaw = null;
            measurement.MeanErrors = null;
            measurement.SD = null;
            measurement.SDRaw = null;
            measurement.SDErrors = null;
            measurement.Range = null;
            measurement.Delta = null;
            measurement.CV = null;
            measurement.CVRaw = null;
            measurement.CVErrors = null;
            measurement.CMC = null;
            measurement.TUR = null;
            measurement.TURRaw = null;
            measurement.TURErrors = null;
            measurement.MU = null;
            measurement.CalculatedUncertainty = null;
            measurement.DisplayUncertainty = null;
            measurement.LabMU = null;
            measurement.MinValue = null;
            measurement.MaxValue = null;
            measurement.Error = null;
            measurement.Result = MeasurementResult.Pending;
            measurement.LockUncertaintyBudget = false;
            measurement.UncertaintyBudgetId = null;
            measurement.TOL = null;
            measurement.TOLRaw = null;
            measurement.TOLErrors = null;
        }

        /// <summary>
        /// At batch level, only the batch result is reset to Pending; entry timestamps are handled
        /// separately by ResetEntryData.
        /// </summary>
        public static void ResetMeasurementData(this MeasurementBatch measurementBatch)
        {
            measurementBatch.BatchResult = MeasurementBatchResult.Pending;
        }

        /// <summary>
        /// Clears the not-taken result and reason and the MU parameters held on the point.
        /// </summary>
        public static void ResetMeasurementData(this MeasurementPoint measurementPoint)
        {
            measurementPoint.MeasurementNotTakenResult = null;
            measurementPoint.MeasurementNotTakenReason = null;
            measurementPoint.MuParameters = null;
        }

        /// <summary>
        /// Marks custom fields as not entered again; the description itself is cleared only by
        /// ResetSpecifications.
        /// </summary>
        public static void ResetMeasurementData(this MeasurementSet measurementSet)
        {
            measurementSet.CustomFieldResult = CustomFieldResult.NotEntered;
        }

        public static void ResetMeasurementData(this MeasurementCondition measurementCondition)
        {
            measurementCondition.LastModifiedOnUtc = null;
        }

        /// <summary>
        /// Removes only the entered value; the factor's name, unit and valid range stay.
        /// </summary>
        public static void ResetMeasurementData(this MeasurementConditionFactor measurementConditionFactor)
        {
            measurementConditionFactor.FactorValue = null;
        }

        /// <summary>
        /// A missing bound counts as 0, and the absolute value makes the order of the bounds
        /// irrelevant. For example, Max 20 and Min 22 give 2, and Max 25.5 with Min null gives
        /// 25.5.
        /// </summary>
        public static decimal CalculateFluctuation(this MeasurementConditionFactor measurementConditionFactor) =>
            Math.Abs(measurementConditionFactor.Max.GetValueOrDefault() - measurementConditionFactor.Min.GetValueOrDefault());

        /// <summary>
        /// Setting Id to 0 removes the condition's old key, ahead of treating it as a copy.
        /// </summary>
        public static void ResetId(this MeasurementCondition measurementCondition) => measurementCondition.Id = 0;

        /// <summary>
        /// A null sandbox is a no-op, and even LastModifiedOnUtc is left unchanged. Factors are
        /// matched by FactorId, and the first sandbox match wins if ids repeat. Factors with no
        /// match keep their values. Sandbox factors absent from this condition are not added.
        /// </summary>
        public static void UpdateFromSandbox(this MeasurementCondition measurementCondition, MeasurementCondition? sandboxCondition)
        {
            if (sandboxCondition == null)
            {
                return;
            }

            measurementCondition.LastModifiedOnUtc = sandboxCondition.LastModifiedOnUtc;

            foreach (var mConditionFactor in measurementCondition.MeasurementConditionFactors)
            {
                var sConditionFactor = sandboxCondition.MeasurementConditionFactors.FirstOrDefault(item => item.FactorId == mConditionFactor.FactorId);

                if (sConditionFactor != null)
                {
                    mConditionFactor.FactorName = sConditionFactor.FactorName;
                    mConditionFactor.FactorValue = sConditionFactor.FactorValue;
                    mConditionFactor.FactorUom = sConditionFactor.FactorUom;
                    mConditionFactor.ValidUom = sConditionFactor.ValidUom;
                    mConditionFactor.ValidRangeMin = sConditionFactor.ValidRangeMin;
                    mConditionFactor.ValidRangeMax = sConditionFactor.ValidRangeMax;
                    mConditionFactor.LastModifiedOnUtc = sConditionFactor.LastModifiedOnUtc;
                }
            }

            // Runs after all values are copied, so the recalculation sees the sandbox values
            // rather than the old ones.
            measurementCondition.RecalculateMeasurementConditionFactors();
        }

        /// <summary>
        /// Prepares the list's own factor objects for a cloned condition. Each factor loses its Id
        /// and MeasurementConditionId and is attached to the clone through the navigation property.
        /// This happens even when no descriptor matches its FactorId, in which case its values stay
        /// as they were.
        /// </summary>
        public static void CopyFactorsData(this List<MeasurementConditionFactor> measurementConditionFactors, MeasurementCondition clonedMeasurementCondition, IReadOnlyCollection<ConditionFactorDescriptor> conditionFactorDescriptors)
        {
            foreach (var mConditionFactor in measurementConditionFactors)
            {
                mConditionFactor.ResetId();
                mConditionFactor.ResetMeasurementConditionId();
                mConditionFactor.MeasurementCondition = clonedMeasurementCondition;

                // The first descriptor with the same FactorId supplies the values; its fields
                // overwrite the factor's, including nulls.
                var conditionFactorDescriptor = conditionFactorDescriptors.FirstOrDefault(item => item.FactorId == mConditionFactor.FactorId);

                if (conditionFactorDescriptor != null)
                {
                    mConditionFactor.FactorName = conditionFactorDescriptor.FactorName;
                    mConditionFactor.FactorValue = conditionFactorDescriptor.FactorValue;
                    mConditionFactor.FactorUom = conditionFactorDescriptor.FactorUom;
                    mConditionFactor.ValidUom = conditionFactorDescriptor.ValidUom;
                    mConditionFactor.ValidRangeMin = conditionFactorDescriptor.ValidRangeMin;
                    mConditionFactor.ValidRangeMax = conditionFactorDescriptor.ValidRangeMax;
                    mConditionFactor.LastModifiedOnUtc = conditionFactorDescriptor.LastModifiedOnUtc;
                }
            }
        }

        public static void UpdateLastModifiedOnUtc(this List<MeasurementConditionFactor> measurementConditionFactors)
        {
            foreach (var m in measurementConditionFactors)
            {
                // DateTime.UtcNow is read once per factor, so factors in one call can get slightly
                // different timestamps.
                m.UpdateLastModifiedOnUtc(DateTime.UtcNow);
            }
        }

        /// <summary>
        /// Removes the standard reference from the batch.
        /// </summary>
        public static void ResetSpecifications(this MeasurementBatch measurementBatch)
        {
            measurementBatch.StandardGroup = null;
            measurementBatch.StandardId = null;
            measurementBatch.StandardSubtitle = null;
            measurementBatch.StandardTitle = null;
        }

        public static void ResetSpecifications(this MeasurementSet measurementSet)
        {
            measurementSet.CustomFieldsDescription = null;
            measurementSet.Technique = null;
            measurementSet.ToolType = null;
        }

        /// <summary>
        /// Restores the point's specification to defaults: absolute tolerance, precision and unit,
        /// conformity-in-specification mode, tolerance mode A and a default Tolerance object. It
        /// clears range, nominal, expected and test values and all tool-range flags.
        /// </summary>
        public static void ResetSpecifications(this MeasurementPoint measurementPoint)
        {
            measurementPoint.ToleranceType = ToleranceType.Absolute;
            measurementPoint.PrecisionType = PrecisionType.Absolute;
            measurementPoint.SpecificationMode = SpecificationMode.ConformityInSpecification;
            measurementPoint.ToleranceMode = ToleranceMode.A;
            measurementPoint.ToleranceUnit = ToleranceUnit.Absolute;
            measurementPoint.RangeMin = null;
            measurementPoint.RangeMax = null;
            measurementPoint.SpecificationName = null;
            measurementPoint.Resolution = null;
            measurementPoint.Tolerance = Tolerance.CreateDefault();
            measurementPoint.Nominal = null;
            measurementPoint.NominalRaw = null;
            measurementPoint.NominalErrors = null;
            measurementPoint.ExpectedValue = null;
            measurementPoint.ExpectedValueRaw = null;
            measurementPoint.OriginalExpectedValue = null;
            measurementPoint.BaseValue = null;
            measurementPoint.TestValue = null;
            measurementPoint.ToolRangeSelected = false;
            measurementPoint.ToolSecondaryRangeSelected = false;
            measurementPoint.IsToolRangesAvailable = false;
            measurementPoint.IsSecondaryToolRangesAvailable = false;
        }

        /// <summary>
        /// isPrimaryTool chooses between the primary tool and the additional tool. The navigation
        /// property is cleared only when the id actually changes, so a loaded tool object never
        /// disagrees with the new id. Passing the same id keeps the loaded object, and passing null
        /// detaches the tool.
        /// </summary>
        public static void UpdateMeasurementToolId(this MeasurementPoint measurementPoint, bool isPrimaryTool, int? newMeasurementToolId)
        {
            if (isPrimaryTool)
            {
                if (measurementPoint.MeasurementToolId != newMeasurementToolId)
                {
                    measurementPoint.MeasurementToolId = newMeasurementToolId;
                    measurementPoint.MeasurementTool = null;
                }
            }
            else
            {
                if (measurementPoint.MeasurementAdditionalToolId != newMeasurementToolId)
                {
                    measurementPoint.MeasurementAdditionalToolId = newMeasurementToolId;
                    measurementPoint.MeasurementAdditionalTool = null;
                }
            }
        }

        /// <summary>
        /// Applies the same non-null id to every point in the list; an empty list does nothing.
        /// </summary>
        public static void UpdateMeasurementToolId(this List<MeasurementPoint> measurements, bool isPrimaryTool, int newMeasurementToolId)
        {
            foreach (var measurementPoint in measurements)
            {
                measurementPoint.UpdateMeasurementToolId(isPrimaryTool, newMeasurementToolId);
            }
        }

        /// <summary>
        /// Unlike UpdateMeasurementToolId, this sets the id and the navigation object together,
        /// with no change check, so they always match the given tool.
        /// </summary>
        public static void UpdateMeasurementTool(this MeasurementPoint measurementPoint, bool isPrimaryTool, Domain.Models.Measurements.MeasurementTool measurementTool)
        {
            if (isPrimaryTool)
            {
                measurementPoint.MeasurementToolId = measurementTool.Id;
                measurementPoint.MeasurementTool = measurementTool;
            }
            else
            {
                measurementPoint.MeasurementAdditionalToolId = measurementTool.Id;
                measurementPoint.MeasurementAdditionalTool = measurementTool;
            }
        }

        /// <summary>
        /// Returns each point id once, in first-seen order. For example, measurements on points 4,
        /// 4 and 7 give [4, 7].
        /// </summary>
        public static int[] SelectMeasurementPointIds(this IEnumerable<Measurement> measurements) => measurements.Select(item => item.MeasurementPointId).Distinct().ToArray();

        /// <summary>
        /// Same effect as ResetMeasurementData on a batch.
        /// </summary>
        public static void ResetResult(this MeasurementBatch measurementBatch) => measurementBatch.BatchResult = MeasurementBatchResult.Pending;

        public static void ResetEntryData(this MeasurementBatch measurementBatch)
        {
            measurementBatch.FirstEntryOn = null;
            measurementBatch.LastEntryOn = null;
        }

        /// <summary>
        /// Clears the model's computed results and stamps the updater. UpdatedOn comes from the
        /// caller, but UpdatedOnUtc is read from the clock here, so the two can differ.
        /// </summary>
        public static void Reset(this MeasurementModel measurementModel, int updatedById, string updatedBy, DateTime updatedOn)
        {
            measurementModel.Values = null;
            measurementModel.Mean = null;
            measurementModel.SD = null;
            measurementModel.Delta = null;
            measurementModel.Range = null;
            measurementModel.TAR = null;
            measurementModel.TUR = null;
            measurementModel.CV = null;
            measurementModel.CMC = null;
            measurementModel.CMCComments = null;
            measurementModel.MU = null;
            measurementModel.CalculatedUncertainty = null;
            measurementModel.DisplayUncertainty = null;
            measurementModel.UncertaintyBudgetId = null;
            measurementModel.LabMU = null;
            measurementModel.MinValue = null;
            measurementModel.MaxValue = null;
            measurementModel.Error = null;
            measurementModel.Result = MeasurementResult.Pending;
            measurementModel.UpdatedBy = updatedBy;
            measurementModel.UpdatedById = updatedById;
            measurementModel.UpdatedOn = updatedOn;
            measurementModel.UpdatedOnUtc = DateTime.UtcNow;
        }

        /// <summary>
        /// Returns the chosen tool id and the id of the measurement tool record set on the points,
        /// or (null, null) when nothing applies.
        /// </summary>
        public static async Task<(int? ToolId, int? MeasurementToolId)> ApplyToolAsync(
            this List<MeasurementPoint> measurementPoints,
            bool isPrimaryTool,
            MeasurementToolType measurementToolType,
            int serviceOrderItemId,
            List<ToolPreferenceSelectionView> toolPreferenceSelectionViews,
            decimal? calculatedExpectedValue,
            Func<int, MeasurementToolType, int, Task<Domain.Models.Measurements.MeasurementTool>> upsertMeasurementToolAsync)
        {
            // With no preferences, the method returns before calling the delegate, so no tool
            // record is created and the points are left unchanged.
            if (!toolPreferenceSelectionViews.Any())
            {
                return (null, null);
            }

            // The helper chooses among the preferences using the calculated expected value; a null
            // result means no preference fits.
            var toolId = ToolPreferenceUtil.GetApplicableToolId(
                toolPreferenceSelectionViews,
                calculatedExpectedValue);

            if (toolId == null)
            {
                return (null, null);
            }

            // The delegate receives the tool id, the tool type and the service order item id in
            // that order, and must return the tool record whose Id is written onto the points.
            var measurementCommon = await upsertMeasurementToolAsync(
                toolId.Value,
                measurementToolType,
                serviceOrderItemId);

            // Every point in the list gets the same tool id, in the primary or additional slot
            // according to isPrimaryTool.
            measurementPoints.UpdateMeasurementToolId(isPrimaryTool, measurementCommon.Id);

            return (toolId, measurementCommon.Id);
        }

        /// <summary>
        /// Inside this method, MeasurementPoint is the generic type parameter, not the domain
        /// class, so the model's query delegates return that same type.
        /// </summary>
        public static async Task<List<MeasurementPoint>> SelectMeasurementsBySelectionScopeAsync<MeasurementPoint>(
            this List<MeasurementPoint> measurementPoints,
            MeasurementPointsBySelectionScopeModel<MeasurementPoint> model)
        {
            // Point scope returns the list unchanged. Every other scope awaits only its own query
            // and merges the result with Union, which drops duplicates under the type's default
            // equality. SetAllPoints queries by batch id and picks the without-tool or
            // without-additional-tool query from IsPrimaryTool. Any other scope value throws
            // ArgumentOutOfRangeException.
            measurementPoints = model.ToolSelectionScope switch
            {
                ToolSelectionScope.Point => measurementPoints,
                ToolSelectionScope.Set => measurementPoints.Union(await model.GetMeasurementPointsBySetAsync(
                    model.MeasurementSetId,
                    model.MeasurementPointId,
                    model.ToolTypeId)).ToList(),
                ToolSelectionScope.Batch => measurementPoints.Union(await model.GetMeasurementPointsByBatchAsync(
                    model.MeasurementBatchId,
                    model.MeasurementPointId,
                    model.ToolTypeId)).ToList(),
                ToolSelectionScope.SetAllPoints => measurementPoints.Union(await (model.IsPrimaryTool
                            ? model.GetRelatedMeasurementPointsWithoutMeasurementToolAsync(
                                model.MeasurementBatchId,
                                model.MeasurementPointId,
                                model.ToolTypeId)
                            : model.GetRelatedMeasurementPointsWithoutMeasurementAdditionalToolAsync(
                                model.MeasurementBatchId,
                                model.MeasurementPointId,
                                model.ToolTypeId)))
                        .ToList(),
                ToolSelectionScope.OrderItem => measurementPoints.Union(await model.GetEmptyMeasurementPointsByOrderItemAsync(
                    model.MeasurementOrderItemId,
                    model.MeasurementPointId,
                    model.ToolTypeId,
                    model.EmployeeId)).ToList(),
                ToolSelectionScope.Order => measurementPoints.Union(await model.GetEmptyMeasurementPointsByOrderAsync(
                    model.MeasurementOrderId,
                    model.MeasurementPointId,
                    model.ToolTypeId,
                    model.EmployeeId)).ToList(),
                _ => throw new ArgumentOutOfRangeException(),
            };

            return measurementPoints;
        }

        /// <summary>
        /// Orders points for the second hysteresis pass in the requested direction: descending for
        /// the Desc values, ascending for the Asc values. Any other order value sorts by a constant
        /// key, which keeps the source order because LINQ ordering is stable.
        /// </summary>
        public static IOrderedEnumerable<MeasurementPoint> OrderByHysteresisSecond(this IList<MeasurementPoint> source, MeasurementPointOrder measurementPointOrder)
        {
            // Nominal is used as the key unless no point has one, in which case DisplayOrder is
            // used. If only some points have a Nominal, the points without one sort as lowest.
            var nominalValueUnknown = source.All(item => !item.Nominal.HasValue);

            return measurementPointOrder switch
            {
                MeasurementPointOrder.NominalDesc or MeasurementPointOrder.DisplayOrderDesc => nominalValueUnknown
                    ? source.OrderByDescending(item => item.DisplayOrder)
                    : source.OrderByDescending(item => item.Nominal),
                MeasurementPointOrder.NominalAsc or MeasurementPointOrder.DisplayOrderAsc => nominalValueUnknown
                    ? source.OrderBy(item => item.DisplayOrder)
                    : source.OrderBy(item => item.Nominal),
                _ => source.OrderBy(item => 1)
            };
        }

        /// <summary>
        /// Mirror of OrderByHysteresisSecond: a Desc request sorts ascending and an Asc request
        /// sorts descending, so the first pass runs opposite to the second. For example, nominals
        /// 1, 5 and 10 with NominalDesc give 1, 5, 10 here and 10, 5, 1 in the second pass.
        /// </summary>
        public static IOrderedEnumerable<MeasurementPoint> OrderByHysteresisFirst(this IEnumerable<MeasurementPoint> source, MeasurementPointOrder measurementPointOrder)
        {
            // source is enumerated here and again by the sort, so a lazy sequence is evaluated
            // twice.
            var nominalValueUnknown = source.All(item => !item.Nominal.HasValue);

            return measurementPointOrder switch
            {
                MeasurementPointOrder.NominalDesc or MeasurementPointOrder.DisplayOrderDesc => nominalValueUnknown
                    ? source.OrderBy(item => item.DisplayOrder)
                    : source.OrderBy(item => item.Nominal),
                MeasurementPointOrder.NominalAsc or MeasurementPointOrder.DisplayOrderAsc => !nominalValueUnknown
                    ? source.OrderByDescending(item => item.Nominal)
                    : source.OrderByDescending(item => item.DisplayOrder),
                _ => source.OrderBy(item => 1)
            };
        }
    }
}
