/*
 * Extends the MeasurementField repository with one query that returns MeasurementFieldFormView
 * lists for a service order id. The view type is named through its Data.Views.Measurements path
 * rather than a using directive.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementFieldRepository:IRepository<MeasurementField>
{
    Task<List<Data.Views.Measurements.MeasurementFieldFormView>> GetMeasurementFieldFormViewsAsync(int serviceOrderId);
}
