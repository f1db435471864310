/*
 * Extends the repository over the Measurement entity, which is referenced through
 * Entities.Measurements in the base type. Three queries take a measurement point id and return
 * entities, MeasurementModel items, or a single MeasurementConditionModel. A fourth returns form
 * views for a service order.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementRepository : IRepository<Entities.Measurements.Measurement>
{
    Task<List<Sydabex.Entities.Measurements.Measurement>> GetMeasurementsByPointAsync(int measurementPointId);
    Task<List<MeasurementFormView>> GetMeasurementFormViewsAsync(int serviceOrderId);
    Task<List<MeasurementModel>> GetMeasurementModelsAsync(int measurementPointId);
    /// <summary>
    /// Returns one combined MeasurementConditionModel for the point rather than a list.
    /// </summary>
    Task<MeasurementConditionModel> GetMeasurementToolAndConditionModelAsync(int measurementPointId);
}
