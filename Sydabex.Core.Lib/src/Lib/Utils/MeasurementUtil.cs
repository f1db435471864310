using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.CheckList;
using Sydabex.Core.Shared.Measurements.MeasurementForm.MeasurementCalculation.Models;
using Sydabex.Core.Shared.Measurements.ToolRange;

namespace Sydabex.Core.Lib.Utils
{
    public static class MeasurementUtil
    {
        /// <summary>
        /// Environment conditions are valid for this many hours after they were last entered.
        /// </summary>
        private const int ConditionLifetimeHours = 24;

        #region Measurement results

        /// <summary>
        /// The result of one point from its measurements. Per channel the worst reading counts;
        /// across channels the best one counts with GetBest logic, the worst one otherwise. The
        /// point is incomplete while fewer results than readings × channels are taken, and a failed
        /// custom field fails it when the set allows custom pass/fail.
        /// </summary>
        public static MeasurementBatchResult GetPointMeasurementResult(IEnumerable<MeasurementBatchResultView> measurementResults)
        {
            var views = measurementResults.ToList();
            if (!views.Any())
            {
                return MeasurementBatchResult.None;
            }

            var first = views.First();
            var takenResults = views.Where(item => item.Result != MeasurementResult.None).ToList();
            if (!takenResults.Any())
            {
                return MeasurementBatchResult.None;
            }

            var expectedCount = Math.Max(first.Readings, 1) * Math.Max(first.ChannelCount, 1);
            if (takenResults.Count < Math.Min(expectedCount, views.Count))
            {
                return MeasurementBatchResult.Incomplete;
            }

            var channelResults = takenResults
                .GroupBy(item => item.Channel)
                .Select(item => Worst(item.Select(view => view.Result.ToMeasurementBatchResult())))
                .ToList();

            var pointResult = first.MultipleChannelLogic == MultipleChannelLogic.GetBest
                ? Best(channelResults)
                : Worst(channelResults);

            if (first.AllowCustomFieldPassFail && first.CustomFieldResult == CustomFieldResult.Fail)
            {
                return MeasurementBatchResult.Fail;
            }

            return pointResult;
        }

        /// <summary>
        /// The result of several points (a whole batch): each point's result, then the worst of
        /// them. No result at all gives None; a point still open makes the whole Incomplete unless
        /// another point already failed.
        /// </summary>
        public static MeasurementBatchResult GetTotalMeasurementResult(IEnumerable<MeasurementBatchResultView> measurementResults)
        {
            var pointResults = measurementResults
                .GroupBy(item => item.MeasurementPointId)
                .Select(item => GetPointMeasurementResult(item))
                .ToList();

            if (pointResults.All(item => item == MeasurementBatchResult.None))
            {
                return MeasurementBatchResult.None;
            }

            var worst = Worst(pointResults.Where(item => item != MeasurementBatchResult.None && item != MeasurementBatchResult.Incomplete));
            if (worst.IsFailed())
            {
                return worst;
            }

            return pointResults.Any(item => item == MeasurementBatchResult.None || item == MeasurementBatchResult.Incomplete)
                ? MeasurementBatchResult.Incomplete
                : worst;
        }

        private static MeasurementBatchResult ToMeasurementBatchResult(this MeasurementResult result)
        {
            switch (result)
            {
                case MeasurementResult.Passed:
                case MeasurementResult.PASS_TIE:
                case MeasurementResult.ACCEPT_PLUS:
                case MeasurementResult.ACCEPT_STAR:
                case MeasurementResult.Unsolicited:
                    return MeasurementBatchResult.Pass;
                case MeasurementResult.Failed:
                    return MeasurementBatchResult.Fail;
                case MeasurementResult.Adjusted:
                    return MeasurementBatchResult.Adjusted;
                case MeasurementResult.NaN:
                    return MeasurementBatchResult.NaN;
                default:
                    return MeasurementBatchResult.None;
            }
        }

        private static bool IsFailed(this MeasurementBatchResult result)
        {
            return Severity(result) >= 3;
        }

        /// <summary>
        /// Orders results from best to worst: pass, adjusted, not a number, fail, significant fail.
        /// </summary>
        private static int Severity(MeasurementBatchResult result)
        {
            switch (result)
            {
                case MeasurementBatchResult.Pass:
                case MeasurementBatchResult.ManualPassed:
                case MeasurementBatchResult.ManualPassing:
                case MeasurementBatchResult.PassLimited:
                    return 0;
                case MeasurementBatchResult.Adjusted:
                case MeasurementBatchResult.AdjustedWithUnknownCertificate:
                case MeasurementBatchResult.AdjustedWithRefStandardPastDue:
                case MeasurementBatchResult.AdjustedInSpecs:
                case MeasurementBatchResult.Repaired:
                    return 1;
                case MeasurementBatchResult.NaN:
                    return 2;
                case MeasurementBatchResult.Fail:
                case MeasurementBatchResult.FailLimited:
                case MeasurementBatchResult.FailAndAdjusted:
                case MeasurementBatchResult.FailAndInTolerance:
                case MeasurementBatchResult.FailAndOutOfTolerance:
                case MeasurementBatchResult.AdjustedOutOfSpecs:
                    return 3;
                case MeasurementBatchResult.FailAndSignificantOOTFailure:
                    return 4;
                default:
                    return -1;
            }
        }

        private static MeasurementBatchResult Worst(IEnumerable<MeasurementBatchResult> results)
        {
            return results.DefaultIfEmpty(MeasurementBatchResult.None).OrderByDescending(Severity).First();
        }

        private static MeasurementBatchResult Best(IEnumerable<MeasurementBatchResult> results)
        {
            return results.DefaultIfEmpty(MeasurementBatchResult.None).OrderBy(Severity).First();
        }

        #endregion

        #region Order item results

        /// <summary>
        /// The as-found result of an order item from its as-found batches and checklist; null when
        /// neither has a result yet.
        /// </summary>
        public static ServiceResultStatus? CumulativeAsFoundResultStatus(IEnumerable<ServiceOrderItemResultView> views, ChecklistResultStatus? asFoundCheck)
        {
            return CumulativeResultStatus(views.Where(item => item.BatchType == MeasurementBatchType.AsFound), asFoundCheck);
        }

        /// <summary>
        /// The as-left result of an order item from its as-left batches and checklist; null when
        /// neither has a result yet.
        /// </summary>
        public static ServiceResultStatus? CumulativeAsLeftResultStatus(IEnumerable<ServiceOrderItemResultView> views, ChecklistResultStatus? asLeftCheck)
        {
            return CumulativeResultStatus(views.Where(item => item.BatchType == MeasurementBatchType.AsLeft), asLeftCheck);
        }

        /// <summary>
        /// The overall result is the state the item was left in: the as-left result, or the
        /// as-found result when nothing was measured as left.
        /// </summary>
        public static ServiceResultStatus CumulativeResultStatus(ServiceResultStatus? asFoundResult, ServiceResultStatus? asLeftResult)
        {
            return asLeftResult ?? asFoundResult ?? ServiceResultStatus.None;
        }

        private static ServiceResultStatus? CumulativeResultStatus(IEnumerable<ServiceOrderItemResultView> views, ChecklistResultStatus? check)
        {
            var results = views.Select(item => item.BatchResult.ToServiceResultStatus())
                .Where(item => item.HasValue)
                .Select(item => item.Value)
                .ToList();

            if (check == ChecklistResultStatus.Pass)
            {
                results.Add(ServiceResultStatus.Pass);
            }
            else if (check == ChecklistResultStatus.Fail)
            {
                results.Add(ServiceResultStatus.Fail);
            }

            if (!results.Any())
            {
                return null;
            }

            if (results.Contains(ServiceResultStatus.FailSignificant))
            {
                return ServiceResultStatus.FailSignificant;
            }

            if (results.Contains(ServiceResultStatus.Fail))
            {
                return ServiceResultStatus.Fail;
            }

            return results.Contains(ServiceResultStatus.Adjusted) ? ServiceResultStatus.Adjusted : ServiceResultStatus.Pass;
        }

        /// <summary>
        /// Batches without a final result (none, incomplete, not a number) give no status.
        /// </summary>
        private static ServiceResultStatus? ToServiceResultStatus(this MeasurementBatchResult result)
        {
            switch (Severity(result))
            {
                case 0:
                    return ServiceResultStatus.Pass;
                case 1:
                    return ServiceResultStatus.Adjusted;
                case 3:
                    return ServiceResultStatus.Fail;
                case 4:
                    return ServiceResultStatus.FailSignificant;
                default:
                    return null;
            }
        }

        /// <summary>
        /// The checklist status from its tasks. Only tasks shown in the checklist and offered to
        /// the item count. While one of them has no details the checklist is not set; once all
        /// have details it passes, unless it was already marked failed. Without such tasks the
        /// current status stays.
        /// </summary>
        public static ChecklistResultStatus GetCheckResult(ChecklistResultStatus? currentStatus, List<TaskResultView> resultViews)
        {
            var checklistTasks = resultViews
                .Where(item => !item.HideFromChecklist)
                .Where(item => item.ServiceTaskAvailability != ServiceTaskAvailability.None && item.ServiceTaskAvailability != ServiceTaskAvailability.Unselected)
                .ToList();

            if (!checklistTasks.Any())
            {
                return currentStatus ?? ChecklistResultStatus.NotSet;
            }

            if (checklistTasks.Any(item => item.TasksDetails.IsNullOrWhiteSpace()))
            {
                return ChecklistResultStatus.NotSet;
            }

            return currentStatus == ChecklistResultStatus.Fail ? ChecklistResultStatus.Fail : ChecklistResultStatus.Pass;
        }

        #endregion

        #region Measurement form

        /// <summary>
        /// The CMC row with the smallest value, so the best capability for the expected value; rows
        /// without a value come last. Null when there is no row.
        /// </summary>
        public static CmcView FindNarrowestCmcView(List<CmcView> cmcViews, double? expectedValue)
        {
            return cmcViews
                .OrderBy(item => item.CmcValue.HasValue ? 0 : 1)
                .ThenBy(item => item.CmcValue.HasValue ? Math.Abs(item.CmcValue.Value) : 0)
                .FirstOrDefault();
        }

        /// <summary>
        /// The narrowest range that holds the expected value; the range end counts only when the
        /// range says so. Null when no range holds it.
        /// </summary>
        public static ToolRangeAccuracyFieldsView FindInPointToolRangeAccuracyFieldsView(List<ToolRangeAccuracyFieldsView> views, decimal? expectedValue)
        {
            if (!expectedValue.HasValue)
            {
                return null;
            }

            var value = expectedValue.Value;
            return views
                .Where(item => item.ToolRangeMin.HasValue && item.ToolRangeMax.HasValue)
                .Where(item => item.ToolRangeMin.Value <= value &&
                               (item.IsRangeEndInclusive ? value <= item.ToolRangeMax.Value : value < item.ToolRangeMax.Value))
                .OrderBy(item => item.ToolRangeMax.Value - item.ToolRangeMin.Value)
                .FirstOrDefault();
        }

        /// <summary>
        /// The narrowest range with both limits; among equally narrow ranges the one nearest to
        /// the expected value. Null when no range has both limits.
        /// </summary>
        public static ToolRangeAccuracyFieldsView FindNarrowestToolRangeAccuracyFieldsView(List<ToolRangeAccuracyFieldsView> views, decimal? expectedValue)
        {
            var value = expectedValue ?? 0;
            return views
                .Where(item => item.ToolRangeMin.HasValue && item.ToolRangeMax.HasValue)
                .OrderBy(item => item.ToolRangeMax.Value - item.ToolRangeMin.Value)
                .ThenBy(item => Math.Min(Math.Abs(item.ToolRangeMin.Value - value), Math.Abs(item.ToolRangeMax.Value - value)))
                .FirstOrDefault();
        }

        /// <summary>
        /// The asset attribute name of a set limit: the format (for example "{0}:Max") filled with
        /// the set's measurement name.
        /// </summary>
        public static string ComposeMeasurementAttributeName(MeasurementSetView measurementSet, string format)
        {
            return string.Format(format, measurementSet.MeasurementName);
        }

        /// <summary>
        /// Without hysteresis a point is not a hysteresis point (0). With it, the forward point and
        /// its repeat share the marker taken from the forward point's display order (order + 1), so
        /// a pair can be found from either member. The point order and the repeat flag do not
        /// change the marker.
        /// </summary>
        public static HysteresisPoint CreateHysteresisPoint(bool repeatMeasurementAndCalculateHysteresis, bool isRepeatedPoint, int displayOrder, MeasurementPointOrder measurementPointOrder)
        {
            return repeatMeasurementAndCalculateHysteresis ? (HysteresisPoint)(displayOrder + 1) : default(HysteresisPoint);
        }

        /// <summary>
        /// A condition must be entered again when it was never entered or is older than
        /// ConditionLifetimeHours.
        /// </summary>
        public static bool IsConditionExpired(this DateTime? lastModifiedOnUtc)
        {
            return !lastModifiedOnUtc.HasValue || DateTime.UtcNow - lastModifiedOnUtc.Value > TimeSpan.FromHours(ConditionLifetimeHours);
        }

        /// <summary>
        /// A set has acceptance criteria when any in-spec, manual or ambiguous pass/fail flag is
        /// on, any acceptance limit is set, guard banding is chosen or hysteresis is calculated.
        /// </summary>
        public static bool IsAcceptanceCriteriaConfigured(bool allowManualPassFail, bool meanInSpec, bool cvInSpec, bool sdInSpec, bool rangeInSpec, bool deltaInSpec,
            bool isAmbiguousPassFailEnabled, decimal? acceptableCv, decimal? acceptableMin, decimal? acceptableMax, decimal? acceptableTar, decimal? acceptableTur,
            decimal? acceptableError, decimal? significantOot, GuardBandLogic? guardBandLogic, decimal? adjustmentThreshold, bool repeatMeasurementAndCalculateHysteresis)
        {
            return allowManualPassFail || meanInSpec || cvInSpec || sdInSpec || rangeInSpec || deltaInSpec || isAmbiguousPassFailEnabled ||
                   acceptableCv.HasValue || acceptableMin.HasValue || acceptableMax.HasValue || acceptableTar.HasValue || acceptableTur.HasValue ||
                   acceptableError.HasValue || significantOot.HasValue || guardBandLogic.HasValue || adjustmentThreshold.HasValue ||
                   repeatMeasurementAndCalculateHysteresis;
        }

        /// <summary>
        /// A point has no specification when it has neither a precision nor a tolerance limit.
        /// </summary>
        public static bool IsSpecificationNotConfigured(decimal? precision, decimal? toleranceMinimum, decimal? toleranceMaximum)
        {
            return !precision.HasValue && !toleranceMinimum.HasValue && !toleranceMaximum.HasValue;
        }

        /// <summary>
        /// Tab order of a reading entry: set by set, point by point, and within a point reading by
        /// reading down the channels (IndividualDown) or channel by channel across the readings
        /// (otherwise). Channel numbers start at 1. Repeated (hysteresis) points have their own
        /// point iterator, so the flag does not change the order.
        /// </summary>
        public static string GetTabIndex(MultipleChannelLogic channelsType, bool repeatMeasurementAndCalculateHysteresis, int setIterator, int pointIterator,
            int channelNumber, int channelCount, int readingIndex, int readings)
        {
            var channelIndex = Math.Max(channelNumber - 1, 0);
            var channels = Math.Max(channelCount, 1);

            var indexInPoint = channelsType == MultipleChannelLogic.IndividualDown
                ? readingIndex * channels + channelIndex
                : channelIndex * Math.Max(readings, 1) + readingIndex;

            return (setIterator * 1000000 + pointIterator * 1000 + indexInPoint).ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
