/*
 * Lets an entity hold its row version as a byte array.
 */
namespace Sydabex.Database.Interfaces
{
    /// <summary>
    /// IDataVersion
    /// </summary>
    public interface IDataVersion
    {
        byte[] DataVersion { get; set; }
    }
}
