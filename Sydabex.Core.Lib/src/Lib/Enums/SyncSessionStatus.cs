namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a synchronization session ended.
    /// </summary>
    public enum SyncSessionStatus
    {
        Completed = 0,
        Interrupted = 1
    }
}
