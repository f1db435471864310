/*
 * Extends the MeasurementCondition repository with two entity list queries. One takes an array of
 * condition ids and the other takes a service order id.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Measurements;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Measurements;

public interface IMeasurementConditionRepository : IRepository<MeasurementCondition>
{
    Task<List<MeasurementCondition>> GetMeasurementConditionsAsync(int[] measurementConditionIds);
    /// <summary>
    /// The name lacks the Async suffix, but the method returns a Task and must be awaited like its
    /// sibling.
    /// </summary>
    Task<List<MeasurementCondition>> GetMeasurementConditionsByOrder(int serviceOrderId);
}
