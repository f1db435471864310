/*
 * Adds to the base status-history repository a single lookup that returns a status name as a
 * string for one order item.
 */
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;

namespace MeasurementCommon.Storage.Repositories.Orders.Interfaces;

public interface IServiceOrderItemStatusHistoryRepository : IBaseMeasurementRepository<ServiceOrderItemStatusHistory>
{
    Task<string> GetLastAddedServiceOrderItemStatusNameAsync(int serviceOrderItemId);
}
