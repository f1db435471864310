/*
 * Splits decimal hours into whole hours and rounded minutes; for example, 2.75 gives 2 and 45, and
 * the sign is dropped.
 */
using System;

namespace Sydabex.Core.Utils
{
    public static class DateUtils
    {
        public static decimal GetHoursFromTimespent(decimal timespent)
        {
            return Math.Floor(Math.Abs(timespent));
        }

        public static decimal GetMinutesFromTimespent(decimal timespent)
        {
            return Math.Round(Math.Abs(timespent) * 60 % 60);
        }
    }
}
