/*
 * Extends the ServiceTaskPrice repository with two queries that both return ServiceTaskPricingView
 * lists. One is keyed by a service group id and the other by a service level id.
 */
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IServiceTaskPriceRepository : IRepository<ServiceTaskPrice>
{
    /// <summary>
    /// Both queries take servicePricingId as int?, so passing null is allowed by the contract.
    /// </summary>
    Task<List<ServiceTaskPricingView>> GetServiceTaskPricingViewsForLevelsAsync(int serviceGroupId, int? servicePricingId);
    Task<List<ServiceTaskPricingView>> GetServiceTaskPricingViewsForOptionsAsync(int serviceLevelId, int? servicePricingId);
}
