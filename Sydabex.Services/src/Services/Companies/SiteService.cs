/*
 * Reads sites through the unit of work. Two lookups are passed straight to the site repository,
 * and GetEmployeeSites builds a query of light site views for the employee's company.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.QueryViews;
using Sydabex.Services.Services.Companies.Interfaces;

namespace Sydabex.Services.Services.Companies
{
    /// <summary>
    /// Site lookups over the local database.
    /// </summary>
    internal sealed class SiteService : ISiteService
    {
        private readonly IUnitOfWork _uow;

        public SiteService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public Task<List<SiteView>> GetSitesByCompanyIdAsync(int companyId)
        {
            return _uow.SiteRepository.GetSitesByCompanyIdAsync(companyId);
        }

        /// <summary>
        /// The sites of the employee's company, by name.
        /// </summary>
        public IQueryable<SiteLightView> GetEmployeeSites(int employeeId)
        {
            // Left as an unexecuted query, so it becomes a subquery of the site query instead of
            // being loaded first. An unknown employee yields no company and therefore no sites.
            var companyIds = _uow.EmployeeRepository.Source.Where(item => item.Id == employeeId).Select(item => item.CompanyId);

            // The result stays IQueryable, so nothing runs until the caller enumerates it, and the
            // caller can still add filters or paging.
            return _uow.SiteRepository.Source
                .Where(item => companyIds.Contains(item.CompanyId))
                .OrderBy(item => item.SiteName)
                .Select(item => new SiteLightView
                {
                    Id = item.Id,
                    Name = item.SiteName,
                    IsScienceFacility = item.IsScienceFacility,
                    IsServiceCenter = item.IsServiceCenter,
                    IsInventoryStorage = item.IsInventoryStorage,
                    IsProduction = item.IsProduction
                });
        }

        public Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId)
        {
            return _uow.SiteRepository.GetFirstServiceCenterSiteIdOrDefaultAsync(companyId);
        }
    }
}
