/*
 * Looks up client-vendor data for a measurement batch or a service order item by following the
 * navigation chain from the item to its service order and then to its client vendor, using the
 * unit of work's repositories. Both queries are projected, so only the needed values are read.
 * Each returns the type's default when no row matches.
 */
using System.Linq;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Persistence.Uow;
using MeasurementCommon.Storage.Repositories.Clients.Interfaces;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Views;

namespace Measurement.Storage.Repositories.Clients
{
    public class ClientVendorRepository : IClientVendorRepository
    {
        private readonly IMeasurementUnitOfWork _uow;
        public ClientVendorRepository(IMeasurementUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns 0 when no batch has the given id, because FirstOrDefaultAsync yields the int
        /// default.
        /// </summary>
        public async Task<int> GetClientVendorIdByBatchAsync(int measurementBatchId)
        {
            return await _uow.MeasurementBatchRepository.Source
                .Where(item => item.Id == measurementBatchId)
                .Select(item => item.ServiceOrderItem.ServiceOrder.ClientVendor.Id)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns null when the order item does not exist; only the two company ids are filled in
        /// the view.
        /// </summary>
        public async Task<ClientVendorCompanyFkView> GetClientVendorCompanyViewByOrderItemAsync(int serviceOrderItemId)
        {
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => new ClientVendorCompanyFkView()
                {
                    ClientCompanyId = item.ServiceOrder.ClientVendor.ClientCompanyId,
                    VendorCompanyId = item.ServiceOrder.ClientVendor.VendorCompanyId,
                })
                .FirstOrDefaultAsync();
        }
    }
}
