/*
 * Adds order lookups to the base repository: status views by measurement set ids, one order's
 * status, and the order id that owns an order item.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Enums;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using Sydabex.Core.Shared.Views;

namespace MeasurementCommon.Storage.Repositories.Orders.Interfaces;

public interface IServiceOrderRepository : IBaseMeasurementRepository<ServiceOrder>
{
    Task<List<OrderStatusView>> GetOrderStatusViewsAsync(IEnumerable<int> measurementSetIds);
    Task<ServiceOrderStatus> GetServiceOrderStatusAsync(int serviceOrderId);
    Task<int> GetServiceOrderIdByServiceOrderItemAsync(int serviceOrderItemId);
}
