/*
 * Gives post models one shared contract for a byte-array version stamp.
 */
namespace Sydabex.Sync.Models.Post;

public interface IVersionable
{
    byte[] DataVersion { get; set; }
}
