/*
 * Contract for batch-level operations, keyed mostly by measurement batch ID. It covers reading
 * batch info, type, result, model and standard group; updating or resetting results; recording a
 * standard and entry date; and mapping between batches and service order items.
 */
using System.Threading.Tasks;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementBatchService
    {
        /// <summary>
        /// Returns the order item ID, order ID and batch type together in one named tuple.
        /// </summary>
        Task<(int serviceOrderItemId, int orderId, MeasurementBatchType batchType)>
            GetMeasurementBatchInfoAsync(int measurementBatchId);

        Task<MeasurementBatchType> GetMeasurementBatchTypeAsync(int measurementBatchId);

        Task UpdateMeasurementBatchResultAsync(int measurementBatchId);

        /// <summary>
        /// Array form of UpdateMeasurementBatchResultAsync.
        /// </summary>
        Task UpdateMeasurementBatchesResultAsync(int[] measurementBatchIds);

        Task<ChangeSpecificationView> GetChangeSpecificationViewAsync(int measurementBatchId);

        Task ResetMeasurementBatchResultAsync(int measurementBatchId);

        /// <summary>
        /// The standard's title, subtitle and group are passed as separate strings next to its ID.
        /// </summary>
        Task UpdateStandardAsync(int measurementBatchId, int standardId, string standardTitle, string standardSubtitle,
            string standardGroup);

        Task CommenceWorkAsync(int measurementBatchId);

        Task<MeasurementBatchResult> GetMeasurementBatchResultAsync(int measurementBatchId);

        /// <summary>
        /// Reverse lookup of GetOrderItemIdByBatchAsync, narrowed by batch type.
        /// </summary>
        Task<int> GetMeasurementBatchIdByServiceOrderItemAsync(int serviceOrderItemId,
            MeasurementBatchType batchType);

        Task<int> GetOrderItemIdByBatchAsync(int measurementBatchId);

        Task<MeasurementBatchModel> GetMeasurementBatchModelAsync(int measurementBatchId);

        Task<string> GetStandardGroupAsync(int measurementBatchId);

        Task UpdateEntryDateAsync(int measurementBatchId);
    }
}
