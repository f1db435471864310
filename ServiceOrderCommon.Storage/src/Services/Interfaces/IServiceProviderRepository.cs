/*
 * Adds to the shared int-keyed repository for ServiceProvider an entity lookup by company id and a
 * per-vendor-company call that returns a nullable int.
 */
using ServiceOrderCommon.Domain.Models.Services;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Services.Interfaces
{
    public interface IServiceProviderRepository : IBaseOrderRepository<ServiceProvider>
    {
        Task<ServiceProvider> GetServiceProviderByCompanyAsync(int companyId);

        /// <summary>
        /// The result is int?, so callers must handle null before using it as a number.
        /// </summary>
        Task<int?> BookNextOrderNumberAsync(int vendorCompanyId);
    }
}
