/*
 * Extends the MeasurementPoint repository with lookups for a single point id: the entity itself, a
 * not-taken view, a related view and an errors view. It also adds one form-view list keyed by a
 * service order id.
 */
using Sydabex.Core.Shared.Models.Measurements;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Measurements;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementPointRepository : IRepository<MeasurementPoint>
{
    /// <summary>
    /// Returns the MeasurementPoint entity, unlike the other single-point lookups here, which
    /// return view types.
    /// </summary>
    Task<MeasurementPoint> GetMeasurementPointAsync(int measurementPointId);
    Task<MeasurementNotTakenView> GetMeasurementNotTakenViewAsync(int measurementPointId);
    /// <summary>
    /// This is the only method in this contract keyed by a service order id rather than a point id.
    /// </summary>
    Task<List<MeasurementPointFormView>> GetMeasurementPointFormViewsAsync(int serviceOrderId);
    Task<MeasurementPointRelatedView> GetMeasurementPointRelatedViewAsync(int pointId);
    Task<MeasurementPointErrorsView> GetMeasurementPointErrorsViewAsync(int pointId);
}
