/*
 * Works out the next scheduled sync from a set of weekdays and a time of day. Scheduling counts as
 * enabled only with a non-empty day list and a time. The next date is today at the sync time if
 * that time has not passed on a sync day, otherwise the first later sync day in the week,
 * otherwise the earliest sync day of the following week.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Core.Utils
{
    public static class SchedulerUtil
    {
        private static readonly int DaysInWeek = Enum.GetValues(typeof(DayOfWeek)).Length;

        public static bool IsSchedulingEnabled(ICollection<DayOfWeek> syncDays, TimeSpan? syncTime)
        {
            return syncDays != null && syncDays.Any() && syncTime != null;
        }

        public static DateTime GetNextSynchronizationDate(List<DayOfWeek> syncDays, TimeSpan syncTime, DayOfWeek currentDay)
        {
            var currentDate = DateTime.Now;
            // This compares the current time of day to the sync time; the seconds of the sync time
            // are dropped from the returned date.
            if (syncDays.Any(day => day == currentDay) && new TimeSpan(currentDate.Hour, currentDate.Minute, currentDate.Second) < syncTime)
            {
                return new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, syncTime.Hours, syncTime.Minutes, 0);
            }

            // Sorts the caller's list in place.
            syncDays.Sort();
            int lastProperIndex;
            if (syncDays.Any(day => day > currentDay))
            {
                lastProperIndex = (int)syncDays.First(day => day > currentDay) - (int)currentDay;
            }
            else
            {
                var firstIndex = syncDays.Min();
                // Wraps into next week; for example, with Friday (5) and only Monday (1) it gives
                // 7 - (5 - 1) = 3 days ahead, and with today as the only sync day it gives 7.
                lastProperIndex = DaysInWeek - ((int)currentDay - (int)firstIndex);
            }

            var date = new DateTime(currentDate.Year, currentDate.Month, currentDate.Day, syncTime.Hours, syncTime.Minutes, 0);
            return date.AddDays(lastProperIndex);
        }
    }
}
