/*
 * Passes part price lookups for a service group and company to the repository through the unit of
 * work. The method only awaits that call and adds no logic of its own.
 */
namespace Sydabex.Services.Services.Levels
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Sydabex.Data.Persistence.Uow;
    using Sydabex.Data.Views.ServiceGroupPart;
    using Sydabex.Services.Services.Levels.Interfaces;

    internal sealed class ServiceGroupPartService : IServiceGroupPartService
    {
        private readonly IUnitOfWork _uow;

        public ServiceGroupPartService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<List<ServiceGroupPartPriceView>> GetServiceGroupPartPriceViewsAsync(int serviceGroupId, int companyId)
        {
            return await _uow.ServiceGroupPartRepository.GetServiceGroupPartPriceViewsAsync(serviceGroupId, companyId);
        }
    }
}
