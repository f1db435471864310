using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Views.Measurements;
using Sydabex.Data.Views.Tools;

namespace Sydabex.Services.Services.Measurements.Interfaces
{
    /// <summary>
    /// Loading measurement points and batches, and saving field values.
    /// </summary>
    public interface IMeasurementInitService
    {
        /// <summary>
        /// Gets measurement point view asynchronously.
        /// </summary>
        /// <param name="measurementPointId">The measurement point id.</param>
        /// <param name="batchId">The batch id.</param>
        Task<MeasurementPointModel> GetMeasurementPointModelAsync(int measurementPointId, int batchId);

        /// <summary>
        /// Updates the measurement field value.
        /// </summary>
        /// <param name="measurementFieldId">The measurement field id.</param>
        /// <param name="value">The field value.</param>
        Task<bool> UpdateMeasurementFieldValueAsync(int measurementFieldId, string value);

        /// <summary>
        /// Gets all the MeasurementBatchViews by service order item id.
        /// </summary>
        /// <param name="serviceOrderItemId">The service order item id.</param>
        Task<List<MeasurementBatchView>> GetMeasurementBatchTypesByServiceOrderItemIdAsync(int serviceOrderItemId);

        /// <summary>
        /// Maps a measurement set to its batch.
        /// </summary>
        Task<int> GetMeasurementBatchIdBySetAsync(int measurementSetId);

        /// <summary>
        /// Takes many condition ids and returns one model.
        /// </summary>
        Task<MeasurementConditionModel> GetMeasurementConditionModelsAsync(params int[] measurementConditionIds);

        Task<MeasurementNotTakenView> GetMeasurementNotTakenViewAsync(int measurementPointId);

        Task<List<AuxilityToolView>> GetAuxilityToolViewsAsync(int serviceOrderItemId);

        /// <summary>
        /// Error view for one measurement point.
        /// </summary>
        Task<MeasurementPointErrorsView> GetMeasurementPointErrorsViewAsync(int pointId);
    }
}
