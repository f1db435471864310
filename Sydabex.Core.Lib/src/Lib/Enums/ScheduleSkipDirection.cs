namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Direction a due date moves when it falls on an excluded day.
    /// </summary>
    public enum ScheduleSkipDirection
    {
    }
}
