/*
 * Adds to the shared int-keyed repository for ServiceTaskPrice one query that takes two arrays,
 * service task ids and service pricing ids, and returns pricing views.
 */
using Sydabex.Core.Lib.Models.ServiceTasks;
using ServiceOrderCommon.Domain.Models.Pricing;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Pracing.Interfaces
{
    public interface IServiceTaskPriceRepository : IBaseOrderRepository<ServiceTaskPrice>
    {
        Task<List<ServiceTaskPricingView>> GetTaskPricingViewsAsync(int[] serviceTaskIds, int[] servicePricingIds);
    }
}
