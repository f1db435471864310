using System;

namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Days of the week as flags, Monday first.
    /// </summary>
    [Flags]
    public enum WeekDays
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64,
        WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday,
        WeekendDays = Saturday | Sunday,
        EveryDays = WorkDays | WeekendDays
    }
}
