namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an entity is synchronized.
    /// </summary>
    public enum SynchronizationStrategy
    {
    }
}
