/*
 * Adds to the shared int-keyed repository for ClientVendorSite one lookup that takes a client site
 * id and a vendor company id and returns a nullable int.
 */
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Clients.Interfaces
{
    public interface IClientVendorSiteRepository : IBaseOrderRepository<ClientVendorSite>
    {
        Task<int?> GetVendorSiteIdForClientAsync(int clientSiteId, int vendorCompanyId);
    }
}
