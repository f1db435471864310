/*
 * Declares the asynchronous data-access contract for MeasurementBatch records, extending the
 * shared IBaseMeasurementRepository base interface. Members are keyed by a single batch id, by
 * batch id arrays, or by service order item ids. Each returns a Task. Results are entities, view
 * types, id arrays or scalars. DeleteMeasurementBatchesAsync and
 * GetMeasurementBatchesForUpdateAsync take the same int[] of batch ids that the id getters return.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Storage.Repositories.Base.Interfaces;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Storage.Repositories.Measurements.Interfaces
{
    public interface IMeasurementBatchRepository : IBaseMeasurementRepository<MeasurementBatch>
    {
        Task<bool> IsMeasurementBatchExistAsync(int serviceOrderItemId, MeasurementBatchType batchType);
        /// <summary>
        /// Three values come back as a named tuple rather than a view type, so callers deconstruct
        /// them as serviceOrderItemId, serviceOrderId and batchType.
        /// </summary>
        Task<(int serviceOrderItemId, int serviceOrderId, MeasurementBatchType batchType)> GetMeasurementBatchInfoAsync(int measurementBatchId);
        Task<ChangeSpecificationView> GetChangeSpecificationViewAsync(int measurementBatchId);
        Task<List<BatchAvailabilityView>> GetBatchAvailabilitiesAsync(IEnumerable<int> serviceOrderItemIds);
        Task<bool> IsMeasurementBatchValidAsync(int companyId, int[] measurementBatchIds);
        Task<List<MeasurementBatch>> GetMeasurementBatchesAsync(int[] measurementBatchIds);
        Task<int> GetVendorCompanyIdAsync(int measurementBatchId);
        Task<List<DeleteBatchView>> GetDeleteBatchViewsAsync(int[] measurementBatchIds);
        Task<DeleteBatchView> GetDeleteBatchViewAsync(int measurementBatchId);
        Task<List<MeasurementBatchResultView>> GetAllMeasurementBatchResultViewsAsync(int[] measurementBatchIds);
        Task<MeasurementBatchType> GetMeasurementBatchTypeAsync(int measurementBatchId);
        Task<int> GetServiceOrderItemIdAsync(int measurementBatchId);
        /// <summary>
        /// onlyNotServiced is optional and false unless passed.
        /// </summary>
        Task<List<MeasurementBatch>> GetMeasurementBatchesByItemsAsync(IEnumerable<int> serviceOrderItemIds, bool onlyNotServiced = false);
        Task<MeasurementBatchModel> GetMeasurementBatchModelAsync(int measurementBatchId);
        Task<MeasurementBatchResult> GetMeasurementBatchResultAsync(int measurementBatchId);
        Task<List<PreviouslyUsedSpecificationView>> GetPreviouslyUsedSpecificationsAsync(int clientVendorId, int assetId, int currentServiceOrderId, int? serviceGroupId, int? serviceLevelId, int top = 10);
        /// <summary>
        /// A call with four int arguments binds the fourth to top here, because the overload above
        /// has no defaults for serviceGroupId and serviceLevelId. Omitting top passes 10 in both
        /// overloads.
        /// </summary>
        Task<List<PreviouslyUsedSpecificationView>> GetPreviouslyUsedSpecificationsAsync(int clientVendorId, int assetId, int currentServiceOrderId, int top = 10);
        Task<int> GetAssetIdByBatchAsync(int measurementBatchId);
        Task<Storage.Repositories.Orders.Views.OrderItemCompanyView> GetOrderItemCompanyViewAsync(int measurementBatchId);
        Task<int?> GetStandardIdByBatchAsync(int measurementBatchId);
        /// <summary>
        /// These overloads take a single id or a List; an int[] argument matches neither, because
        /// an array does not convert to List&lt;int&gt;.
        /// </summary>
        Task<int[]> GetMeasurementBatchIdsAsync(int serviceOrderItemId);
        Task<int[]> GetMeasurementBatchIdsAsync(List<int> serviceOrderItemIds);
        Task<int[]> GetMeasurementBatchIdsNotServicedAsync(IEnumerable<int> serviceOrderItemIds);
        Task<int> GetMeasurementBatchIdByServiceOrderItemAsync(int serviceOrderItemId, MeasurementBatchType batchType);
        Task<int[]> GetServiceOrderItemIdsByMeasurementBatchesAsync(IEnumerable<int> measurementBatchIds);
        Task<List<MeasurementBatch>> GetMeasurementBatchesForUpdateAsync(int serviceOrderItemId, int[] measurementBatchIds);
        Task<string> GetStandardGroupAsync(int measurementBatchId);
        Task DeleteMeasurementBatchesAsync(int[] measurementBatchIds);
        Task<int[]> GetMeasurementBatchIdsByServiceOrderItemAsync(int serviceOrderItemId);
        Task<List<MeasurementBatchView>> GetMeasurementBatchViewsAsync(int serviceOrderItemId);
    }
}
