/*
 * Extends the MeasurementConditionFactor repository with two list queries. One runs over an array
 * of condition ids and the other over a service order id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementConditionFactorRepository : IRepository<MeasurementConditionFactor>
{
    Task<List<MeasurementConditionFactor>> GetMeasurementFactorsByConditionsAsync(int[] mConditionIds);
    /// <summary>
    /// The name lacks the Async suffix, but the method still returns a Task and must be awaited.
    /// </summary>
    Task<List<MeasurementConditionFactor>> GetMeasurementConditionFactorsByOrder(int serviceOrderId);
}
