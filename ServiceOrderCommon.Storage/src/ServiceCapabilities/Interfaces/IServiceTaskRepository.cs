/*
 * Adds to the shared int-keyed repository for ServiceTask two view queries. One takes service
 * level ids and a company id, and the other takes pricing ids and tag names.
 */
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces
{
    public interface IServiceTaskRepository : IBaseOrderRepository<ServiceTask>
    {
        Task<List<ServiceTaskInfoView>> GetServiceTaskInfoViewsAsync(int[] serviceLevelIds, int companyId);

        /// <summary>
        /// The pricing ids arrive as List&lt;int?&gt;, so the type allows null entries, and the tag
        /// names arrive as a string array.
        /// </summary>
        Task<List<ServiceTaskPriceServiceTagView>> GetServiceTaskPriceServiceTagViewsAsync(
            List<int?> servicePricingIds, string[] assetServiceTagNames);
    }
}
