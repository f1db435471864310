/*
 * Lets an entity flag itself as added locally.
 */
namespace Sydabex.Database.Interfaces
{
    /// <summary>
    /// ILocallyAdded
    /// </summary>
    public interface ILocallyAdded
    {
        bool IsLocallyAdded { get; set; }
    }
}
