/*
 * Declares site data access: a nullable first service-center site id, a nullable shipping address
 * id, site views for a company, and a boolean check of site ids against a vendor company.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface ISiteRepository : IRepository<Site>
    {
        Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId);

        Task<int?> GetSiteShippingAddressIdAsync(int siteId);

        Task<List<SiteView>> GetSitesByCompanyIdAsync(int companyId);

        Task<bool> IsVendorSitesValidAsync(int[] siteIds, int vendorCompanyId);
    }
}
