/*
 * Checks whether an order number is available for a company and fetches one; the result is
 * nullable.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IOfflineOrderNumberService
    {
        Task<bool> IsAvailableOrderNumberAsync(int companyId);

        Task<int?> GetOrderNumberAsync(int companyId);
    }
}
