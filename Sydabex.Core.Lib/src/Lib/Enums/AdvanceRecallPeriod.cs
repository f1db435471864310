namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Unit of the lead time before a schedule's due date (DaysBeforeDue).
    /// </summary>
    public enum AdvanceRecallPeriod
    {
    }
}
