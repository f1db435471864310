/*
 * Extends the ServicePricing repository with three lookups that each resolve to a pricing id, not
 * an entity. One is keyed by a service order id. The other two take filter objects: a
 * ClientServicePricingFilter for the client case and a ServicePricingFilter for the company case.
 */
using Sydabex.Core.Shared.Filters.Client;
using Sydabex.Data.Filters.Prices;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Levels;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Levels;

public interface IServicePricingRepository : IRepository<ServicePricing>
{
    /// <summary>
    /// All three lookups return int?, so every caller must handle a null result before using the
    /// id.
    /// </summary>
    Task<int?> GetOrderItemServicePricingIdAsync(int serviceOrderId);
    Task<int?> GetClientActualServicePricingIdAsync(ClientServicePricingFilter filter);
    Task<int?> GetCompanyActualServicePricingIdAsync(ServicePricingFilter filter);
}
