namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Day of the month a schedule falls on: 1 to 31 is the day number itself, the named members
    /// follow it and pick an ordinal weekday.
    /// </summary>
    public enum DayOfMonth
    {
        FirstDay = 32,
        SecondDay = 33,
        ThirdDay = 34,
        FourthDay = 35,
        LastDay = 36
    }
}
