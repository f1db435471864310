namespace Sydabex.Core.Entities
{
    /// <summary>
    /// Position of the record among its siblings.
    /// </summary>
    public interface IDisplayOrder
    {
        int DisplayOrder { get; set; }
    }
}
