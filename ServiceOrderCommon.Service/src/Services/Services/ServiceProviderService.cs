/*
 * Finds the service provider stored for a company, or builds one from that company's record when
 * none exists yet. Both lookups go through the injected order unit of work.
 */
using System.Threading.Tasks;
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Service.Services.Services.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Services.Services
{
    public class ServiceProviderService : IServiceProviderService
    {
        private readonly IOrderUnitOfWork _uow;

        public ServiceProviderService(IOrderUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<ServiceProvider> GetOrCreateServiceProviderAsync(int companyId)
        {
            var serviceProvider = await _uow.ServiceProviderRepository.GetServiceProviderByCompanyAsync(companyId);

            if (serviceProvider is not null)
                return serviceProvider;

            // The provider built here is only returned, because this method never adds it to the
            // unit of work. Its name is copied from the company's name.
            var company = await _uow.CompanyRepository.FindAsync(companyId);

            return new ServiceProvider
            {
                CompanyId = companyId,
                Company = company,
                ProviderName = company.CompanyName
            };
        }
    }
}
