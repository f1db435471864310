/*
 * Reads single facts about a client–vendor link from the order database, each method building one
 * query on Source and projecting only the columns it needs. Lookups by link id return the vendor
 * or client company id, a view carrying both companies' sponsored flags, or the account
 * representative site. Other lookups find a link by its company pair, or the first link of a
 * client whose vendor company is not sponsored.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Shared.Models.ClientVendors;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Clients.Interfaces;

namespace ServiceOrder.Storage.Repositories.Clients
{
    public class ClientVendorRepository : BaseOrderRepository<ClientVendor>, IClientVendorRepository
    {
        public ClientVendorRepository(OrderDbContext context) : base(context)
        {
        }

        public async Task<int> GetVendorCompanyIdAsync(int clientVendorId)
        {
            // When no link has this id, FirstOrDefaultAsync yields 0 for the int, so callers get 0
            // rather than an error; GetClientCompanyIdAsync behaves the same way.
            return await Source.Where(item => item.Id == clientVendorId).Select(item => item.VendorCompanyId)
                .FirstOrDefaultAsync();
        }

        public async Task<ClientVendor> GetClientVendorAsync(int vendorCompanyId, int clientCompanyId)
        {
            return await Source.Where(item => item.ClientCompanyId == clientCompanyId)
                .Where(item => item.VendorCompanyId == vendorCompanyId).FirstOrDefaultAsync();
        }

        public Task<ClientVendor> GetFirstClientVendorWithNonSponsoredVendorAsync(int clientCompanyId)
        {
            // No ordering is applied, so when several links match, which one comes back is not
            // fixed by this query; null comes back when none match.
            return Source
                .Where(cv => cv.ClientCompanyId == clientCompanyId)
                .Where(cv=>!cv.VendorCompany.IsSponsored)
                .FirstOrDefaultAsync();
        }

        public async Task<ClientVendorView> GetClientVendorViewAsync(int clientVendorId)
        {
            // Both sponsored flags are read through the ClientCompany and VendorCompany
            // navigations within the same query, and null is returned when the id matches no link.
            return await Source.Where(item => item.Id == clientVendorId).Select(item => new ClientVendorView
            {
                ClientVendorId = item.Id,
                ClientCompanyId = item.ClientCompanyId,
                VendorCompanyId = item.VendorCompanyId,
                ClientCompanyIsSponsored = item.ClientCompany.IsSponsored,
                VendorCompanyIsSponsored = item.VendorCompany.IsSponsored
            }).FirstOrDefaultAsync();
        }

        public async Task<int> GetClientCompanyIdAsync(int clientVendorId)
        {
            return await Source.Where(item => item.Id == clientVendorId).Select(item => item.ClientCompanyId)
                .FirstOrDefaultAsync();
        }

        public async Task<int?> GetAccountRepresentativeSiteIdAsync(int clientVendorId)
        {
            // Wrapping the column in an anonymous object means a missing row and a row with no
            // site both come back as null.
            var result = await GetEntityAsSource(clientVendorId)
                .Select(item => new
                {
                    item.AccountRepresentativeSiteId
                }).FirstOrDefaultAsync();
            return result?.AccountRepresentativeSiteId;
        }
    }
}
