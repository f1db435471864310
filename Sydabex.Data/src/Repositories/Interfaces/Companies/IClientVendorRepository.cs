/*
 * Declares data access for client-vendor pairs looked up by vendor and client company ids, plus
 * client company views, a currency view, and the client or vendor company id of a service order.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.Orders;
using Sydabex.Entities.Companies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface IClientVendorRepository : IRepository<ClientVendor>
    {
        /// <summary>
        /// Parameter order is vendor company id first, then client, which is the reverse of
        /// IClientsRepository.GetClientAsync.
        /// </summary>
        Task<ClientVendor> GetClientVendorAsync(int vendorCompanyId, int clientCompanyId);

        Task<int> GetClientVendorIdAsync(int vendorCompanyId, int clientCompanyId);

        Task<List<ClientCompanyView>> GetClientCompanyViewsAsync(int vendorCompanyId);

        Task<ClientVendorCurrencyView> GetClientVendorCurrencyViewAsync(int vendorCompanyId, int clientCompanyId);

        Task<int> GetClientCompanyIdByServiceOrderAsync(int serviceOrderId);

        Task<int> GetVendorCompanyIdByServiceOrderAsync(int serviceOrderId);
    }
}
