/*
 * Standalone lookups not built on the base repository: a client vendor id found by measurement
 * batch, and a company view found by service order item.
 */
using Sydabex.Core.Shared.Views;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Clients.Interfaces
{
    public interface IClientVendorRepository
    {
        Task<int> GetClientVendorIdByBatchAsync(int measurementBatchId);
        Task<ClientVendorCompanyFkView> GetClientVendorCompanyViewByOrderItemAsync(int serviceOrderItemId);
    }
}
