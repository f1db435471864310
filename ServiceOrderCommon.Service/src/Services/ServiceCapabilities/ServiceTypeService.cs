/*
 * Passes service level category view lookups for a company straight through to the service type
 * repository.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;

namespace ServiceOrderCommon.Service.Services.ServiceCapabilities
{
    public class ServiceTypeService : IServiceTypeService
    {
        private readonly IOrderUnitOfWork _uow;

        public ServiceTypeService(IOrderUnitOfWork uow)
        {
            _uow = uow;
        }

        /// <summary>
        /// Returns the repository's task unchanged, with no filtering or checks on companyId or
        /// serviceLevelIds.
        /// </summary>
        public Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId,
            int[] serviceLevelIds)
        {
            return _uow.ServiceTypeRepository.GetServiceLevelCategoryViewsAsync(companyId, serviceLevelIds);
        }
    }
}
