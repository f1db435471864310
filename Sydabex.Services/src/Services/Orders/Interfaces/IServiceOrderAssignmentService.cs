/*
 * Declares two awaitable assignment operations on service orders: one clears an order, and the
 * other copies from a source order id to a destination order id.
 */
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Orders.Interfaces
{
    public interface IServiceOrderAssignmentService
    {
        Task ClearOrderAssignmentAsync(int serviceOrderId);
        Task CopyAssignmentsToOtherOrderAsync(int sourceServiceOrderId, int destinationServiceOrderId);
    }
}
