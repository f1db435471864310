/*
 * Contract for types that can return a string describing their deleted record.
 */
namespace Sydabex.Mobile.Synchronization.Domain.Models
{
    public interface ILogDeleted
    {
        string GetDeleteInfo();
    }
}
