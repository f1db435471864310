/*
 * Declares asynchronous service order item operations, each keyed by one item id: appending
 * service comments, starting work, setting the limited flag and listing the item's measurement
 * batch views.
 */
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Orders.Interfaces
{
    public interface IServiceOrderItemService
    {
        Task AppendServiceCommentsAsync(int serviceOrderItemId, string serviceComments);

        Task StartWorkAsync(int serviceOrderItemId);

        Task UpdateIsLimitedAsync(int serviceOrderItemId, bool isLimited);

        Task<List<MeasurementBatchView>> GetMeasurementBatchViewsAsync(int serviceOrderItemId);
    }
}
