namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Item work statuses by the names the order workflow uses for them.
    /// </summary>
    public static class WorkStatusEx
    {
        public const WorkStatus Pending = WorkStatus.Pending;
    }
}
