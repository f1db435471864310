namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// What an order item's original due date is based on.
    /// </summary>
    public enum OriginalDueDateBasedOn
    {
        OriginalDueDate = 0,
        TimeOfCreation = 1,
        DateCreatedPlusIntervalMidnight = 2,
        DateCreatedPlusIntervalPlusTolerance = 3,
        BlankDate = 4
    }
}
