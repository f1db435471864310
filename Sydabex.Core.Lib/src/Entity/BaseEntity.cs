namespace Sydabex.Core.Entity
{
    /// <summary>
    /// Entity keyed by an int id.
    /// </summary>
    public class BaseEntity : BaseEntity<int>
    {
    }
}
