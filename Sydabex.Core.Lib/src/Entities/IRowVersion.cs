/*
 * Entity that carries a version stamp of its stored row as bytes.
 */
namespace Sydabex.Core.Entities
{
    public interface IRowVersion
    {
        byte[] DataVersion { get; set; }
    }
}
