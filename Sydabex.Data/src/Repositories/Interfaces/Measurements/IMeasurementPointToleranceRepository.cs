/*
 * Extends the MeasurementPointTolerance repository with three queries. They return entities for an
 * array of point ids, MeasurementPointToleranceModel items for one point, and form views for a
 * service order.
 */
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementPointToleranceRepository : IRepository<MeasurementPointTolerance>
{
    Task<List<MeasurementPointTolerance>> GetMeasurementPointTolerancesAsync(int[] measurementPointIds);
    Task<List<MeasurementPointToleranceModel>> GetMeasurementPointToleranceRelatedModelsAsync(int measurementPointId);
    /// <summary>
    /// The signature spells out fully qualified type names, so it does not rely on the using
    /// directives above; the resulting types are the same Task and List used by the other members.
    /// </summary>
    System.Threading.Tasks.Task<System.Collections.Generic.List<Sydabex.Data.Views.Measurements.MeasurementPointToleranceFormView>> GetMeasurementPointToleranceFormViewsAsync(int serviceOrderId);
}
