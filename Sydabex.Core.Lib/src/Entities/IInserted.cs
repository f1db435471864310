namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Marks records inserted on this side rather than received.
    /// </summary>
    public interface IInserted
    {
        bool IsInserted { get; set; }
    }
}
