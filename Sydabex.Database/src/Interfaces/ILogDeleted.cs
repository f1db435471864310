/*
 * Lets an entity describe itself as text when it is deleted.
 */
namespace Sydabex.Database.Interfaces
{
    /// <summary>
    /// ILogDeleted
    /// </summary>
    public interface ILogDeleted
    {
        string GetDeleteInfo();
    }
}
