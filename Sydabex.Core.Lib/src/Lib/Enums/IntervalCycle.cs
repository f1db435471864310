namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Unit of a schedule interval.
    /// </summary>
    public enum IntervalCycle
    {
        Day = 0,
        Month = 1,
        Year = 2
    }
}
