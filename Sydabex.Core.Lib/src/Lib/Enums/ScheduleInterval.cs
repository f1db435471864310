namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Kind of interval of a schedule segment; zero means not scheduled.
    /// </summary>
    public enum ScheduleInterval
    {
        None = 0,
        NotScheduled = None,
        OnDemand = 1,
        Every = 2,
        EveryWeekOnWeekday = 3,
        EveryMonthOnDay = 4,
        EveryYearOnMonthOnDay = 5,
        AfterSuccessful = 6,
        OnFailAsFound = 7,
        OnFailAsLeft = 8,
        OnFailSignificantAsFound = 9,
        OnPassAdjustmentAsFound = 10,
        OneTime = 11
    }
}
