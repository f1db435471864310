namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Soft delete flag: deleted rows stay stored with this set.
    /// </summary>
    public interface IDeleted
    {
        bool IsDeleted { get; set; }
    }
}
