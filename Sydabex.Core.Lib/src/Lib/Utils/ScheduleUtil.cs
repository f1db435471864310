using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Views;

namespace Sydabex.Core.Lib.Utils
{
    public static class ScheduleUtil
    {
        /// <summary>
        /// The due date of a new item: the creation date, moved on by the days after due when the
        /// schedule has a past-due grace period. Null without a creation date.
        /// </summary>
        public static DateTime? ShiftDueDateInSchedule(DateTime? createdDate, PastDueGracePeriod pastDueGracePeriod, int daysAfterDue)
        {
            if (!createdDate.HasValue)
            {
                return null;
            }

            return pastDueGracePeriod == default(PastDueGracePeriod) ? createdDate : createdDate.Value.AddDays(daysAfterDue);
        }

        /// <summary>
        /// Takes the order item's completion date as the service date, and its results as the
        /// record's results once the item has an overall result.
        /// </summary>
        public static void UpdateAssetServiceFromOrderItem(AssetServiceRecordDueView dueView)
        {
            if (dueView.CompletedOn.HasValue)
            {
                dueView.ServiceDate = dueView.CompletedOn;
            }

            if (dueView.ItemResultStatus != ServiceResultStatus.None)
            {
                dueView.ResultStatus = dueView.ItemResultStatus.ToAssetServiceResult();
                dueView.AsFoundResult = dueView.ItemAsFoundResult.ToAssetServiceResult();
                dueView.AsLeftResult = dueView.ItemAsLeftResult.ToAssetServiceResult();
            }
        }

        /// <summary>
        /// The record's next service after it was updated from its order item, or null when there
        /// is none.
        /// </summary>
        public static AssetSegmentDueRecordView CalculateAssetNextService(AssetServiceRecordDueView dueView, List<AssetSegmentDueView> segments)
        {
            UpdateAssetServiceFromOrderItem(dueView);
            return CalculateAssetServiceDueRecords(dueView, segments).FirstOrDefault();
        }

        /// <summary>
        /// The next services that follow the record's service, earliest first: its own segment
        /// again when that segment recurs, and every segment that runs on it and whose condition
        /// the results meet (after success, on as-found or as-left failure, on significant
        /// as-found failure, on as-found adjustment). Each date is counted from the service date;
        /// without one there is no next service.
        /// </summary>
        public static List<AssetSegmentDueRecordView> CalculateAssetServiceDueRecords(AssetServiceRecordDueView dueView, List<AssetSegmentDueView> segments)
        {
            var lastServiceDate = dueView.ServiceDate ?? dueView.CompletedOn;
            if (!lastServiceDate.HasValue)
            {
                return new List<AssetSegmentDueRecordView>();
            }

            var applicableSegments = segments
                .Where(item => item.ServiceScheduleId == dueView.ServiceScheduleId)
                .Where(item => item.SegmentId == dueView.ServiceScheduleSegmentId
                    ? IsRecurring(item.IntervalType)
                    : item.OnSegmentId == dueView.ServiceScheduleSegmentId && IsTriggered(item.IntervalType, dueView));

            var records = new List<AssetSegmentDueRecordView>();
            foreach (var segment in applicableSegments)
            {
                var nextServiceDate = GetNextServiceDate(segment, lastServiceDate.Value);
                if (nextServiceDate.HasValue)
                {
                    records.Add(new AssetSegmentDueRecordView(segment, nextServiceDate.Value, lastServiceDate)
                    {
                        AssetId = dueView.AssetId
                    });
                }
            }

            return records.OrderBy(item => item.NextServiceDate).ToList();
        }

        private static bool IsRecurring(ScheduleInterval interval)
        {
            switch (interval)
            {
                case ScheduleInterval.Every:
                case ScheduleInterval.EveryWeekOnWeekday:
                case ScheduleInterval.EveryMonthOnDay:
                case ScheduleInterval.EveryYearOnMonthOnDay:
                    return true;
                default:
                    return false;
            }
        }

        private static bool IsTriggered(ScheduleInterval interval, AssetServiceRecordDueView dueView)
        {
            switch (interval)
            {
                case ScheduleInterval.AfterSuccessful:
                    return dueView.ResultStatus == AssetServiceResultStatus.Pass || dueView.ResultStatus == AssetServiceResultStatus.Adjusted;
                case ScheduleInterval.OnFailAsFound:
                    return IsFailed(dueView.AsFoundResult);
                case ScheduleInterval.OnFailAsLeft:
                    return IsFailed(dueView.AsLeftResult);
                case ScheduleInterval.OnFailSignificantAsFound:
                    return dueView.AsFoundResult == AssetServiceResultStatus.FailSignificant;
                case ScheduleInterval.OnPassAdjustmentAsFound:
                    return dueView.AsFoundResult == AssetServiceResultStatus.Adjusted;
                default:
                    return false;
            }
        }

        private static bool IsFailed(AssetServiceResultStatus result)
        {
            return result == AssetServiceResultStatus.Fail || result == AssetServiceResultStatus.FailSignificant;
        }

        /// <summary>
        /// Null for intervals that set no date (not scheduled, on demand, one time).
        /// </summary>
        private static DateTime? GetNextServiceDate(AssetSegmentDueView segment, DateTime lastServiceDate)
        {
            var length = Math.Max(segment.IntervalLength, 1);
            switch (segment.IntervalType)
            {
                case ScheduleInterval.Every:
                    return AddCycles(lastServiceDate.Date, segment.IntervalCycle, length);
                case ScheduleInterval.AfterSuccessful:
                case ScheduleInterval.OnFailAsFound:
                case ScheduleInterval.OnFailAsLeft:
                case ScheduleInterval.OnFailSignificantAsFound:
                case ScheduleInterval.OnPassAdjustmentAsFound:
                    return AddCycles(lastServiceDate.Date, segment.IntervalCycle, segment.IntervalLength);
                case ScheduleInterval.EveryWeekOnWeekday:
                    return NextWeekday(lastServiceDate.Date.AddDays(7 * (length - 1) + 1), segment.OnWeekdays);
                case ScheduleInterval.EveryMonthOnDay:
                    var month = lastServiceDate.Date.AddMonths(length);
                    return DayInMonth(month.Year, month.Month, segment.OnDay, segment.WeekdayOfMonth);
                case ScheduleInterval.EveryYearOnMonthOnDay:
                    var year = lastServiceDate.Year + length;
                    return DayInMonth(year, FirstMonth(segment.OnMonth, lastServiceDate.Month), segment.OnDay, segment.WeekdayOfMonth);
                default:
                    return null;
            }
        }

        private static DateTime AddCycles(DateTime date, IntervalCycle cycle, int length)
        {
            switch (cycle)
            {
                case IntervalCycle.Month:
                    return date.AddMonths(length);
                case IntervalCycle.Year:
                    return date.AddYears(length);
                default:
                    return date.AddDays(length);
            }
        }

        /// <summary>
        /// The first day from the start on one of the weekdays; the start itself when no weekday
        /// is chosen.
        /// </summary>
        private static DateTime NextWeekday(DateTime start, WeekDays weekDays)
        {
            if (weekDays == 0)
            {
                return start;
            }

            var date = start;
            while (!weekDays.HasFlag(ToWeekDays(date.DayOfWeek)))
            {
                date = date.AddDays(1);
            }

            return date;
        }

        private static WeekDays ToWeekDays(DayOfWeek dayOfWeek)
        {
            return dayOfWeek == DayOfWeek.Sunday ? WeekDays.Sunday : (WeekDays)(1 << ((int)dayOfWeek - 1));
        }

        /// <summary>
        /// The first chosen month of the year, or the given month when none is chosen.
        /// </summary>
        private static int FirstMonth(Months months, int fallbackMonth)
        {
            for (var month = 1; month <= 12; month++)
            {
                if (months.HasFlag((Months)(1 << (month - 1))))
                {
                    return month;
                }
            }

            return fallbackMonth;
        }

        /// <summary>
        /// First to fourth, or last, given weekday of the month; a plain day number (1-31) is that
        /// day, moved back to the month's last day when the month is shorter.
        /// </summary>
        private static DateTime DayInMonth(int year, int month, DayOfMonth onDay, DayOfWeek weekday)
        {
            var daysInMonth = DateTime.DaysInMonth(year, month);
            switch (onDay)
            {
                case DayOfMonth.FirstDay:
                case DayOfMonth.SecondDay:
                case DayOfMonth.ThirdDay:
                case DayOfMonth.FourthDay:
                    var first = new DateTime(year, month, 1);
                    var offset = ((int)weekday - (int)first.DayOfWeek + 7) % 7;
                    return first.AddDays(offset + 7 * (onDay - DayOfMonth.FirstDay));
                case DayOfMonth.LastDay:
                    var last = new DateTime(year, month, daysInMonth);
                    return last.AddDays(-(((int)last.DayOfWeek - (int)weekday + 7) % 7));
                default:
                    var day = Math.Min(Math.Max((int)onDay, 1), daysInMonth);
                    return new DateTime(year, month, day);
            }
        }
    }
}
