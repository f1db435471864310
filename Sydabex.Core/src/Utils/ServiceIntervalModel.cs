/*
 * Turns a SegmentLightView's schedule settings into localized display text. IntervalText looks up
 * a formatter for the segment's ServiceInterval in IntervalTypes. Each formatter takes the
 * matching composite format string from ServiceIntervalText and fills its placeholders with values
 * built from the segment: a length and cycle unit, weekday names, a month list, a day phrase, or
 * another segment's name. The only shared state is the three static lookup tables, which are
 * filled once when the type is initialized and then only read. An interval missing from
 * IntervalTypes yields an empty string, while ServiceIntervalText and IntervalCycleText throw on
 * values they do not list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Views;
using Sydabex.Localization.Properties;

namespace Sydabex.Core.Utils
{
    /// <summary>
    /// Static so that IntervalText can be called as an extension method on SegmentLightView;
    /// nothing here holds per-call state.
    /// </summary>
    public static class ServiceIntervalModel
    {
        #region [ VARIABLES ]

        /// <summary>
        /// Maps each ScheduleInterval to its formatter. The five event-triggered intervals share
        /// one formatter because their format strings all take the same three arguments: length,
        /// cycle unit and segment name.
        /// </summary>
        private static readonly IDictionary<ScheduleInterval, Func<SegmentLightView, string>> IntervalTypes =
            new SortedDictionary<ScheduleInterval, Func<SegmentLightView, string>>
            {
                {ScheduleInterval.OnDemand, GetOnDemandIntervalString},
                {ScheduleInterval.Every, GetEveryIntervalString},
                {ScheduleInterval.EveryWeekOnWeekday, GetEveryWeekOnIntervalString},
                {ScheduleInterval.EveryMonthOnDay, GetEveryMonthOnIntervalString},
                {ScheduleInterval.EveryYearOnMonthOnDay, GetEveryYearOnIntervalString},
                {ScheduleInterval.AfterSuccessful, GetAfterEventInIntervalString},
                {ScheduleInterval.OnFailAsFound, GetAfterEventInIntervalString},
                {ScheduleInterval.OnFailAsLeft, GetAfterEventInIntervalString},
                {ScheduleInterval.OnFailSignificantAsFound, GetAfterEventInIntervalString},
                {ScheduleInterval.OnPassAdjustmentAsFound, GetAfterEventInIntervalString},
            };

        /// <summary>
        /// Keyed by month number 1 through 12; a number outside that range reaching the indexer in
        /// GetEveryYearOnIntervalString throws KeyNotFoundException.
        /// </summary>
        public static readonly IDictionary<int, string> Months = new SortedDictionary<int, string>
        {
            {1, Resources.CompanyManager_Schedule_Interval_January},
            {2, Resources.CompanyManager_Schedule_Interval_February},
            {3, Resources.CompanyManager_Schedule_Interval_March},
            {4, Resources.CompanyManager_Schedule_Interval_April},
            {5, Resources.CompanyManager_Schedule_Interval_May},
            {6, Resources.CompanyManager_Schedule_Interval_June},
            {7, Resources.CompanyManager_Schedule_Interval_July},
            {8, Resources.CompanyManager_Schedule_Interval_August},
            {9, Resources.CompanyManager_Schedule_Interval_September},
            {10, Resources.CompanyManager_Schedule_Interval_October},
            {11, Resources.CompanyManager_Schedule_Interval_November},
            {12, Resources.CompanyManager_Schedule_Interval_December}
        };

        /// <summary>
        /// Holds all seven DayOfWeek members, so a lookup fails only for an integer cast to
        /// DayOfWeek that is not a defined member.
        /// </summary>
        private static readonly IDictionary<DayOfWeek, string> Weekdays = new SortedDictionary<DayOfWeek, string>
        {
            {DayOfWeek.Sunday, Resources.CompanyManager_Schedule_Interval_Sunday},
            {DayOfWeek.Monday, Resources.CompanyManager_Schedule_Interval_Monday},
            {DayOfWeek.Tuesday, Resources.CompanyManager_Schedule_Interval_Tuesday},
            {DayOfWeek.Wednesday, Resources.CompanyManager_Schedule_Interval_Wednesday},
            {DayOfWeek.Thursday, Resources.CompanyManager_Schedule_Interval_Thursday},
            {DayOfWeek.Friday, Resources.CompanyManager_Schedule_Interval_Friday},
            {DayOfWeek.Saturday, Resources.CompanyManager_Schedule_Interval_Saturday}
        };

        #endregion

        #region [ PUBLIC METHODS ]

        /// <summary>
        /// Returns an empty string for an interval without a formatter instead of throwing. A null
        /// segment still throws NullReferenceException, because its ServiceInterval is read first.
        /// </summary>
        public static string IntervalText(this SegmentLightView segment)
        {
            Func<SegmentLightView, string> formatter = GetIntervalStringFormatter(segment.ServiceInterval);
            return formatter?.Invoke(segment) ?? string.Empty;
        }

        public static string WeekdayText(DayOfWeek weekday)
        {
            return Weekdays[weekday];
        }

        /// <summary>
        /// Builds an ordinal phrase such as the FirstDay text, a space, then the weekday name, so
        /// FirstDay with Monday gives the FirstDay resource followed by the Monday resource. Any
        /// other DayOfMonth member is rendered as its underlying integer, so a member whose value
        /// is 15 gives "15". The weekday is looked up before the switch, so an undefined
        /// weekdayOfMonth throws even when the numeric branch would ignore it.
        /// </summary>
        public static string IntervalDay(DayOfMonth onDay, DayOfWeek weekdayOfMonth)
        {
            string intervalDay = WeekdayText(weekdayOfMonth);
            switch (onDay)
            {
                case DayOfMonth.FirstDay:
                    return Resources.CompanyManager_Schedule_Interval_FirstDay + " " + intervalDay;
                case DayOfMonth.SecondDay:
                    return Resources.CompanyManager_Schedule_Interval_SecondDay + " " + intervalDay;
                case DayOfMonth.ThirdDay:
                    return Resources.CompanyManager_Schedule_Interval_ThirdDay + " " + intervalDay;
                case DayOfMonth.FourthDay:
                    return Resources.CompanyManager_Schedule_Interval_FourthDay + " " + intervalDay;
                case DayOfMonth.LastDay:
                    return Resources.CompanyManager_Schedule_Interval_LastDay + " " + intervalDay;
                default:
                    return ((int) onDay).ToString();
            }
        }

        public static Func<SegmentLightView, string> GetIntervalStringFormatter(ScheduleInterval serviceInterval)
        {
            // TryGetValue leaves formatter null when the key is absent, so callers must handle a
            // null result, as IntervalText does.
            Func<SegmentLightView, string> formatter;
            IntervalTypes.TryGetValue(serviceInterval, out formatter);
            return formatter;
        }

        /// <summary>
        /// Ignores the segment because an on-demand schedule has no length, days or months to show.
        /// </summary>
        private static string GetOnDemandIntervalString(SegmentLightView segment)
        {
            return Resources.CompanyManager_Schedule_Interval_OnDemand;
        }

        #endregion

        #region [ INTERNAL METHODS ]

        /// <summary>
        /// Placeholder 0 gets IntervalLength and placeholder 1 the cycle word. For example,
        /// IntervalLength 3 with IntervalCycle.Month fills them with 3 and the localized Month
        /// text.
        /// </summary>
        internal static string GetEveryIntervalString(SegmentLightView segment)
        {
            return string.Format(ServiceIntervalText(segment.ServiceInterval), segment.IntervalLength, IntervalCycleText(segment.IntervalCycle));
        }

        internal static string GetEveryWeekOnIntervalString(SegmentLightView segment)
        {
            var result = ServiceIntervalText(segment.ServiceInterval);
            var weekdays = "";

            // The combined values are matched exactly before any single flags are checked. A
            // selection equal to WorkDays, WeekendDays or EveryDays shows one phrase instead of a
            // list of names; any other mix falls through to ConcatWeekdays.
            switch (segment.WeekDays)
            {
                case WeekDays.WorkDays:
                    weekdays = Resources.CompanyManager_Schedule_Interval_WorkDays;
                    break;
                case WeekDays.WeekendDays:
                    weekdays = Resources.CompanyManager_Schedule_Interval_WeekendDays;
                    break;
                case WeekDays.EveryDays:
                    weekdays = Resources.CompanyManager_Schedule_Interval_EveryWeekDay;
                    break;
                default:
                    weekdays = ConcatWeekdays(segment.WeekDays);
                    break;
            }

            return string.Format(result, weekdays);
        }

        /// <summary>
        /// HasFlag is true only when every bit of flag is also set in weekDays.
        /// </summary>
        private static void AddWeekdayIfHas(ICollection<string> weekDayList, WeekDays weekDays, WeekDays flag, DayOfWeek dayOfWeek)
        {
            if (weekDays.HasFlag(flag))
                weekDayList.Add(WeekdayText(dayOfWeek));
        }

        /// <summary>
        /// Lists the days Monday through Sunday regardless of DayOfWeek numbering, where Sunday is
        /// zero. Monday plus Friday gives the two localized names joined by ", ". If none of the
        /// seven flags is set, the list stays empty and the result is an empty string.
        /// </summary>
        private static string ConcatWeekdays(WeekDays weekDays)
        {
            var list = new List<string>();

            AddWeekdayIfHas(list, weekDays, WeekDays.Monday, DayOfWeek.Monday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Tuesday, DayOfWeek.Tuesday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Wednesday, DayOfWeek.Wednesday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Thursday, DayOfWeek.Thursday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Friday, DayOfWeek.Friday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Saturday, DayOfWeek.Saturday);
            AddWeekdayIfHas(list, weekDays, WeekDays.Sunday, DayOfWeek.Sunday);

            return string.Join(", ", list);
        }

        internal static string GetEveryMonthOnIntervalString(SegmentLightView segment)
        {
            // The format string takes one argument, the day phrase from IntervalDay, for example
            // the LastDay text followed by the Friday name.
            return string.Format(ServiceIntervalText(segment.ServiceInterval), IntervalDay(segment.OnDay, segment.WeekdayOfMonth));
        }

        internal static string GetEveryYearOnIntervalString(SegmentLightView segment)
        {
            // The selected months come from OnMonth and are turned into month numbers by
            // ToMonthArray. Each number is then looked up in the Months table.
            Months by = segment.OnMonth;

            var result = ServiceIntervalText(segment.ServiceInterval);
            // Joins the localized month names with ", "; if ToMonthArray yields 1 and 7, the text
            // is the January name, a comma and the July name.
            var month =
                string.Join(", ",
                    by.ToMonthArray()
                        .Select(item => Months[item]));

            // Placeholder 0 takes the month list and placeholder 1 the day phrase, so both must be
            // present in the year format string.
            return string.Format(result, month, IntervalDay(segment.OnDay, segment.WeekdayOfMonth));
        }

        internal static string GetAfterEventInIntervalString(SegmentLightView segment)
        {
            // A null OnSegmentName is replaced with an empty string, so placeholder 2 is left
            // blank instead of carrying a null argument.
            return string.Format(ServiceIntervalText(segment.ServiceInterval), segment.IntervalLength, IntervalCycleText(segment.IntervalCycle), segment.OnSegmentName ?? "");
        }

        #endregion


        /// <summary>
        /// Returns a composite format string, not final text. It lists the same ten intervals as
        /// IntervalTypes, so it does not throw when reached through IntervalText. A direct call
        /// with any other value throws ArgumentOutOfRangeException.
        /// </summary>
        public static string ServiceIntervalText(ScheduleInterval interval)
        {
            switch (interval)
            {
                case ScheduleInterval.OnDemand:
                    return Resources.CompanyManager_Schedule_Interval_OnDemand;
                case ScheduleInterval.Every:
                    return Resources.CompanyManager_Schedule_Interval_Every;
                case ScheduleInterval.EveryWeekOnWeekday:
                    return Resources.CompanyManager_Schedule_Interval_EveryWeekOnWeekday;
                case ScheduleInterval.EveryMonthOnDay:
                    return Resources.CompanyManager_Schedule_Interval_EveryMonthOnDay;
                case ScheduleInterval.EveryYearOnMonthOnDay:
                    return Resources.CompanyManager_Schedule_Interval_EveryYearOnMonthOnDay;
                case ScheduleInterval.AfterSuccessful:
                    return Resources.CompanyManager_Schedule_Interval_AfterSuccessful;
                case ScheduleInterval.OnFailAsFound:
                    return Resources.CompanyManager_Schedule_Interval_OnFailAsFound;
                case ScheduleInterval.OnFailAsLeft:
                    return Resources.CompanyManager_Schedule_Interval_OnFailAsLeft;
                case ScheduleInterval.OnFailSignificantAsFound:
                    return Resources.CompanyManager_Schedule_Interval_OnFailSignificantAsFound;
                case ScheduleInterval.OnPassAdjustmentAsFound:
                    return Resources.CompanyManager_Schedule_Interval_OnPassAdjustmentAsFound;
                default:
                    throw new ArgumentOutOfRangeException(nameof(interval), interval, null);
            }
        }

        /// <summary>
        /// Only Day, Month and Year are handled. Any other value throws, and the exception passes
        /// up through IntervalText for Every and the event-triggered intervals.
        /// </summary>
        public static string IntervalCycleText(IntervalCycle intervalCycle)
        {
            switch (intervalCycle)
            {
                case IntervalCycle.Day:
                    return Resources.CompanyManager_Schedule_Interval_Day;
                case IntervalCycle.Month:
                    return Resources.CompanyManager_Schedule_Interval_Month;
                case IntervalCycle.Year:
                    return Resources.CompanyManager_Schedule_Interval_Year;
                default:
                    throw new ArgumentOutOfRangeException(nameof(intervalCycle), intervalCycle, null);
            }
        }

    }
}
