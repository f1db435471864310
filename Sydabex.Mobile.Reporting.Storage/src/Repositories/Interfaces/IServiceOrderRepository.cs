/*
 * Declares a single lookup that maps a service order item id back to the id of its service order.
 */
using Sydabex.Mobile.Reporting.Domain.Models.Orders;
using Sydabex.Mobile.Reporting.Storage.Persistance.Context;
using Sydabex.Report.Datasets;
using System.Threading.Tasks;
using Sydabex.Mobile.Reporting.Storage.Repositories;

namespace Sydabex.Mobile.Reporting.Storage.Repositories.Interfaces
{
    public interface IServiceOrderRepository
    {
        Task<int> GetServiceOrderIdByItemAsync(int serviceOrderItemId);
    }
}
