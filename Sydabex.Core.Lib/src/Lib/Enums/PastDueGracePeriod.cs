namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Grace period unit after a schedule's due date.
    /// </summary>
    public enum PastDueGracePeriod
    {
    }
}
