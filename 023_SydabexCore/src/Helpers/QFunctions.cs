using System;

namespace Sydabex.Core.Helpers
{
    /// <summary>
    /// Date values for use in query text.
    /// </summary>
    public static class QFunctions
    {
        /// <summary>
        /// Today's local date, at midnight.
        /// </summary>
        public static DateTime TodayDateTime()
        {
            return DateTime.Today;
        }
    }
}
