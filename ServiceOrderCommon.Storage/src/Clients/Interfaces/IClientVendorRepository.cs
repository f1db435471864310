/*
 * Extends the shared int-keyed repository for ClientVendor with lookups that are mostly keyed by a
 * client vendor id. They return related ids, a view, or whole ClientVendor entities, and two of
 * them are keyed by company ids instead.
 */
using Sydabex.Core.Shared.Models.ClientVendors;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Clients.Interfaces
{
    public interface IClientVendorRepository : IBaseOrderRepository<ClientVendor>
    {
        Task<int> GetVendorCompanyIdAsync(int clientVendorId);

        Task<ClientVendor> GetClientVendorAsync(int vendorCompanyId, int clientCompanyId);

        Task<ClientVendor> GetFirstClientVendorWithNonSponsoredVendorAsync(int clientCompanyId);

        Task<ClientVendorView> GetClientVendorViewAsync(int clientVendorId);

        Task<int> GetClientCompanyIdAsync(int clientVendorId);

        /// <summary>
        /// Unlike the two plain int lookups above, this result is int?, so callers must allow for
        /// null.
        /// </summary>
        Task<int?> GetAccountRepresentativeSiteIdAsync(int clientVendorId);
    }
}
