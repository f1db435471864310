/*
 * Finds the status name most recently recorded in a service order item's status history.
 */
using Measurement.Storage.Persistence.Context;
using Measurement.Storage.Repositories.Base;
using MeasurementCommon.Domain.Models.Orders;
using MeasurementCommon.Storage.Repositories.Orders.Interfaces;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading.Tasks;

namespace Measurement.Storage.Repositories.Orders
{
    public class ServiceOrderItemStatusHistoryRepository : BaseMeasurementRepository<ServiceOrderItemStatusHistory>, IServiceOrderItemStatusHistoryRepository
    {
        public ServiceOrderItemStatusHistoryRepository(MeasurementDbContext context) : base(context)
        {
        }

        public Task<string> GetLastAddedServiceOrderItemStatusNameAsync(int serviceOrderItemId)
        {
            // Rows are sorted newest first by CreatedOnUtc and the first name is taken, so an item
            // with no history gives null. When two rows share a timestamp, which name comes back
            // is not fixed.
            return Source.Where(item => item.ServiceOrderItemId == serviceOrderItemId).OrderByDescending(item => item.CreatedOnUtc).Select(item => item.SelectedStatusName).FirstOrDefaultAsync();
        }
    }
}
