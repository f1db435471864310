/*
 * Answers read-only questions about service orders: order and sponsorship details for a set of
 * measurement sets, one order's status, and the order that owns an order item. The first and last
 * queries start from other repositories reached through the injected unit of work, while the
 * status lookup uses the `Source` inherited from the base repository. Each method builds an Entity
 * Framework Core query and awaits its result.
 */
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Orders;
using Measurement.Storage.Persistence.Context;
using MeasurementCommon.Storage.Persistence.Uow;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Views;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;

namespace Measurement.Storage.Repositories.Orders
{
    public class ServiceOrderRepository :
            BaseMeasurementRepository<ServiceOrder>, IServiceOrderRepository
    {
        /// <summary>
        /// Gives access to the measurement set and order item repositories that the queries start
        /// from.
        /// </summary>
        private readonly IMeasurementUnitOfWork _uow;

        public ServiceOrderRepository(IMeasurementUnitOfWork uow, MeasurementDbContext context) : base(context)
        {
            _uow = uow;
        }

        public async Task<List<OrderStatusView>> GetOrderStatusViewsAsync(IEnumerable<int> measurementSetIds)
        {
            // The navigation chain from measurement set to its order's client-vendor link is
            // projected inside the query, so it runs as database joins rather than loading
            // entities. An empty id list gives an empty result.
            return await _uow.MeasurementSetRepository.Source
                .Where(item => measurementSetIds.Contains(item.Id))
                .Select(item => new OrderStatusView
                {
                    ClientCompanyId = item.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompanyId,
                    VendorCompanyId = item.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompanyId,
                    VendorIsSponsored = item.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.VendorCompany.IsSponsored,
                    ClientIsSponsored = item.MeasurementBatch.ServiceOrderItem.ServiceOrder.ClientVendor.ClientCompany.IsSponsored,
                    OrderStatus = item.MeasurementBatch.ServiceOrderItem.ServiceOrder.OrderStatus
                })
                .ToListAsync();
        }

        public async Task<Sydabex.Core.Lib.Enums.ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderId)
        {
            // If no order has this id, `FirstOrDefaultAsync` returns the enum's default value
            // rather than throwing.
            return await Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => item.OrderStatus)
                .FirstOrDefaultAsync();
        }

        public async Task<int> GetServiceOrderIdByServiceOrderItemAsync(int serviceOrderItemId)
        {
            // Returns 0 when no order item has the given id.
            return await _uow.ServiceOrderItemRepository.Source
                .Where(item => item.Id == serviceOrderItemId)
                .Select(item => item.ServiceOrderId)
                .FirstOrDefaultAsync();
        }
    }
}
