/*
 * Reads a company's settings, branding and details by company id, builds domain views for a set of
 * employees, and deletes companies in bulk.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Companies;

namespace Sydabex.Services.Services.Companies.Interfaces
{
    public interface ICompanyService
    {
        /// <summary>
        /// Keyed by employee ids rather than by a company id, unlike the other lookups here.
        /// </summary>
        Task<List<CompanyDomainView>> GetCompanyDomainViewsAsync(IEnumerable<int> employeeIds);
        
        Task DeleteCompaniesAsync(IEnumerable<int> companyIds);

        Task<string> GetCompanyCultureNameAsync(int companyId);

        Task<byte[]> GetCompanyLogoAsync(int companyId);

        Task<CompanyInfoView> GetCompanyInfoAsync(int companyId);

        /// <summary>
        /// The display priority comes back as a plain string, not an enum.
        /// </summary>
        Task<string> GetAssetDisplayPriorityAsync(int companyId);

        Task<bool> GetIsToolsLimitedBySiteAsync(int companyId);

        /// <summary>
        /// Gets the IsSponsored property of service provider company
        /// </summary>
        Task<bool> GetIsSponsoredAsync(int companyId);
    }
}
