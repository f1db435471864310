/*
 * Extends the MeasurementSet repository with one query that returns MeasurementSetFormView lists
 * for a service order id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementSetRepository : IRepository<MeasurementSet>
{
    Task<List<Sydabex.Data.Views.Measurements.MeasurementSetFormView>> GetMeasurementSetFormViewsAsync(int serviceOrderId);
}
