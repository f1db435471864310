namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Summary of some fields of the entity, written with its log entries.
    /// </summary>
    public interface ILogMetadata
    {
        string GetMetadata();
    }
}
