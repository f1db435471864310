/*
 * Adds to the shared int-keyed repository for Address two lookups, each of which takes a company
 * id and returns a single Address.
 */
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Companies.Interfaces
{
    public interface IAddressRepository : IBaseOrderRepository<Address>
    {
        Task<Address> GetBillingByCompanyAsync(int companyId);

        Task<Address> GetShippingByCompanyAsync(int companyId);
    }
}
