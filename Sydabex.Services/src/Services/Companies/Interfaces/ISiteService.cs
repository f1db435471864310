using Sydabex.Data.Views.Companies;
using Sydabex.Data.Views.QueryViews;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Companies.Interfaces
{
    /// <summary>
    /// Site lookups by company and by employee.
    /// </summary>
    public interface ISiteService
    {
        /// <summary>
        /// Gets the sites by company identifier.
        /// </summary>
        /// <param name="companyId">The company identifier.</param>
        /// <returns>List of all site view</returns>
        Task<List<SiteView>> GetSitesByCompanyIdAsync(int companyId);

        /// <summary>
        /// Gets the employee sites.
        /// </summary>
        /// <param name="employeeId">The employee identifier.</param>
        /// <returns>List of sites represented by SiteLightView</returns>
        IQueryable<SiteLightView> GetEmployeeSites(int employeeId);

        /// <summary>
        /// Null when the company has no service center site.
        /// </summary>
        Task<int?> GetFirstServiceCenterSiteIdOrDefaultAsync(int companyId);
    }
}
