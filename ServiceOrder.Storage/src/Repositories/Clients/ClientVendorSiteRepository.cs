/*
 * Finds which site of a given vendor company serves a given client site, by filtering
 * client–vendor site rows on the client site and on the owning company of the linked vendor site.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;

namespace ServiceOrder.Storage.Repositories.Clients
{
    public class ClientVendorSiteRepository : BaseOrderRepository<ClientVendorSite>, IClientVendorSiteRepository
    {
        public ClientVendorSiteRepository(OrderDbContext context) : base(context)
        {
        }

        public async Task<int?> GetVendorSiteIdForClientAsync(int clientSiteId, int vendorCompanyId)
        {
            var result = await Source.Where(item=>item.ClientSiteId==clientSiteId)
                .Where(item=>item.VendorSite.CompanyId==vendorCompanyId)
                .Select(item=>new
                {
                    item.VendorSiteId
                }).FirstOrDefaultAsync();

            // When no row matches, result is null and so is the returned id.
            return result?.VendorSiteId;
        }
    }
}
