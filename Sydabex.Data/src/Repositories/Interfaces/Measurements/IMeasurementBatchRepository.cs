/*
 * Extends the MeasurementBatch repository with three queries. They return batch views for a
 * service order item, the batch id for a measurement set, and batch form views for a whole service
 * order.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementBatchRepository : IRepository<MeasurementBatch>
{
    Task<List<MeasurementBatchView>> GetMeasurementBatchTypesByServiceOrderItemIdAsync(int serviceOrderItemId);
    /// <summary>
    /// Returns a plain int rather than int?, so the contract offers no null to signal a set with no
    /// batch.
    /// </summary>
    Task<int> GetMeasurementBatchIdBySetAsync(int measurementSetId);
    Task<List<MeasurementBatchFormView>> GetMeasurementBatchFormViewsAsync(int serviceOrderId);
}
