/*
 * Turns an optional IntervalCycle into display text, returning null when no value is present.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Reporting.Storage.Views.Extensions
{
    public static class IntervalCycleExtensions
    {
        public static string ToText(this IntervalCycle? value)
        {
            if (!value.HasValue)
            {
                return null;
            }

            switch (value)
            {
                case IntervalCycle.Day:
                    return "Day";
                case IntervalCycle.Month:
                    return "Month";
                case IntervalCycle.Year:
                    return "Year";
                default:
                    // Members other than Day, Month and Year get their enum name through the "G"
                    // format; an undefined numeric value comes out as its number.
                    return value.Value.ToString("G");
            }
        }
    }
}
