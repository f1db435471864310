/*
 * Adds to the shared int-keyed repository for ServiceType one query that takes a company id and an
 * array of service level ids and returns ServiceLevelCategoryView records.
 */
using ServiceOrderCommon.Domain.Models.ServiceCapabilities;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Interfaces
{
    public interface IServiceTypeRepository : IBaseOrderRepository<ServiceType>
    {
        Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId, int[] serviceLevelIds);
    }
}
