/*
 * Adds to the shared int-keyed repository for Site two id lookups keyed by a site id or a company
 * id. It also adds a yes-or-no check of an array of site ids against one vendor company id.
 */
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Companies.Interfaces
{
    public interface ISiteRepository : IBaseOrderRepository<Site>
    {
        Task<int> GetCompanyIdAsync(int siteId);

        Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId);

        Task<bool> IsVendorSitesValidAsync(int[] siteIds, int vendorCompanyId);
    }
}
