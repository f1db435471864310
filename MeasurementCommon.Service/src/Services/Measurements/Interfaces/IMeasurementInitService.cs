/*
 * Declares the asynchronous operations that set up and remove measurement data. They create forms
 * from a batch or from service order item ids, delete batches, sets, points and their related
 * records, clone, and choose a specification for a batch. Every member returns a Task, so callers
 * await each step, and nothing here fixes an order between the calls. Three specification methods
 * share SelectSpecificationResult as their return type, so a preselected, standard-based or
 * previous-batch-based choice reaches the caller in the same shape.
 */
using MeasurementCommon.Domain.Models.Measurements;
using MeasurementCommon.Service.Descriptors;
using MeasurementCommon.Storage.Repositories.Measurements.Views;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Models.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MeasurementCommon.Service.Services.Measurements.Interfaces
{
    public interface IMeasurementInitService
    {
        /// <summary>
        /// Takes the batch id alongside the array of point ids to delete, the same shape
        /// DeleteMeasurementSetsAndRelatedAsync uses for sets.
        /// </summary>
        Task DeleteMeasurementPointsAndRelatedAsync(int measurementBatchId, int[] measurementPointIdsToDelete);

        Task CreateMeasurementFormAsync(MeasurementBatch measurementBatch);

        Task CreateMeasurementFormsAsync(int[] serviceOrderItemIds);

        Task<bool> IsMeasurementBatchExistAsync(int serviceOrderItemId, MeasurementBatchType batchType);

        Task<MeasurementBatchModel> LoadMeasurementBatchAndRelatedAsync(int measurementBatchId);

        Task DeleteMeasurementBatchesAndRelatedAsync(int[] measurementBatchIds);

        Task DeleteMeasurementsAndRelatedAsync(int[] serviceOrderItemIds);

        Task DeleteNotServicedMeasurementsAndRelatedAsync(int[] serviceOrderItemIds);

        Task DeleteMeasurementSetsAndRelatedAsync(int measurementBatchId, int[] measurementSetIdsToDelete);

        Task<int> CloneAsFoundAsync(CloneAsFoundDescriptor descriptor);

        Task<SelectSpecificationResult> PreSelectSpecificationAsync(int measurementBatchId);

        Task<SelectSpecificationResult> ApplyStandardAsync(int standardId, int measurementBatchId);

        Task<SelectSpecificationResult> ApplyPrevMeasurementBatchAsync(int prevMeasurementBatchId, int measurementBatchId);

        Task CreateAuxiliaryToolAsync(IEnumerable<MeasurementTool> auxiliaryTools);

        Task CleanUpToolsAndConditionsAsync(int[] serviceOrderItemIds);

        Task ApplyChangesToMeasurementSetAndRelatedAsync(ApplyServiceLevelDescriptor updateServiceLevelDescriptor);

        Task PreSelectAssetRangesAsync(int measurementBatchId);
    }
}
