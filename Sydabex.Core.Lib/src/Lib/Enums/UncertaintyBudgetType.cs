namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Source of an uncertainty budget.
    /// </summary>
    public enum UncertaintyBudgetType
    {
        Tool = 0,
        Technique = 1,
        PreviousOrder = 2,
        CurrentlyNotAvailable = 3
    }
}
