/*
 * Answers site questions: which company owns a site, which site to use as a company's service
 * center, and whether a set of sites all belong to one vendor.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using ServiceOrder.Storage.Persistence.Contexts;
using ServiceOrder.Storage.Repositories.Base;
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Companies.Interfaces;

namespace ServiceOrder.Storage.Repositories.Companies
{
    public class SiteRepository : BaseOrderRepository<Site>, ISiteRepository
    {
        public SiteRepository(OrderDbContext context) : base(context)
        {
        }

        public Task<int> GetCompanyIdAsync(int siteId)
        {
            return Source.Where(item => item.Id == siteId).Select(item => item.CompanyId)
                .FirstOrDefaultAsync();
        }

        public async Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId)
        {
            // Sorting by IsServiceCenter descending puts service-center sites first, so a company
            // with none still returns one of its other sites.
            var siteId = await Source.Where(s => s.CompanyId == companyId).OrderByDescending(s => s.IsServiceCenter)
                .Select(item => item.Id).FirstOrDefaultAsync();

            // The 0 that FirstOrDefaultAsync gives when the company has no sites becomes null.
            return siteId != default ? siteId : (int?)null;
        }

        public async Task<bool> IsVendorSitesValidAsync(int[] siteIds, int vendorCompanyId)
        {
            // Ids matching no site are ignored, and AllAsync over no rows is true, so an empty
            // array yields true.
            return await Source.Where(item => siteIds.Contains(item.Id)).AllAsync(item => item.CompanyId == vendorCompanyId);
        }
    }
}
