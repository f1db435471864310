/*
 * Queries the sites of a company: its default site, a site's shipping address, a name-sorted site
 * list and a check that sites belong to a vendor. The address lookup and the ownership check go
 * through the unit of work's repositories.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Sites;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Repositories.Sites;

internal sealed class SiteRepository : Repository<Site>, ISiteRepository
{
    private readonly IUnitOfWork _uow;
    public SiteRepository(IUnitOfWork uow, DatabaseContext context) : base(context)
    {
        _uow = uow;
    }

    public async Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId)
    {
        // Sorting by IsServiceCenter descending puts service-center sites first, so a company with
        // none still yields one of its own sites; sites that tie have no set order.
        int value = await Source.Where(s => s.CompanyId == companyId).OrderByDescending(s => s.IsServiceCenter).Select(item => item.Id).FirstOrDefaultAsync();

        // FirstOrDefaultAsync yields 0 when the company has no sites, and that 0 is returned as
        // null.
        return value == 0 ? (int?) null : value;
    }

    public async Task<int?> GetSiteShippingAddressIdAsync(int siteId)
    {
        // Left join of the site to its shipping address: the result is null if the site is
        // missing, has no shipping address id, or points at no existing address row.
        return await Source.Where(item => item.Id == siteId)
                           .GroupJoin(_uow.AddressRepository.Source,
                                       site => site.ShippingAddressId,
                                       address => (int?)address.Id,
                                       (site, addressJoin) => new { site, addressJoin })
                           .SelectMany(h => h.addressJoin.DefaultIfEmpty(),
                                       (h, address) => address == null ? (int?)null : address.Id)
                           .FirstOrDefaultAsync();
    }

    public async Task<List<SiteView>> GetSitesByCompanyIdAsync(int companyId)
    {
        return await Source.Where(item => item.CompanyId == companyId).OrderBy(item => item.SiteName).Select(item => new SiteView
        {
            SiteName = item.SiteName,
            SiteId = item.Id
        }).ToListAsync();
    }

    public async Task<bool> IsVendorSitesValidAsync(int[] siteIds, int vendorCompanyId)
    {
        // Ids that match no site are left out of the check, and when no rows match, AllAsync
        // returns true, which includes an empty array.
        return await _uow.SiteRepository.Source.Where(item => siteIds.Contains(item.Id))
                                                .AllAsync(item => item.CompanyId == vendorCompanyId);
    }
}
