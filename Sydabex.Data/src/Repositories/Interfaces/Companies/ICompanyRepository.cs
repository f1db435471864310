/*
 * Declares company data access over IRepository<Company>, reading per-company values such as grace
 * period, culture name, logo bytes, asset display priority and a tools-by-site flag, plus info and
 * domain views.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Companies;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Companies
{
    public interface ICompanyRepository : IRepository<Company>
    {
        /// <summary>
        /// Domain views are fetched by employee ids, not company ids.
        /// </summary>
        Task<List<CompanyDomainView>> GetCompanyDomainViewsAsync(IEnumerable<int> employeeIds);

        Task<int> GetGracePeriodAsync(int companyId);

        Task<string> GetCompanyCultureNameAsync(int companyId);

        Task<byte[]> GetCompanyLogoAsync(int companyId);

        Task<string> GetAssetDisplayPriorityAsync(int companyId);

        Task<bool> GetIsToolsLimitedBySiteAsync(int companyId);

        Task<CompanyInfoView> GetCompanyInfoViewAsync(int companyId);
    }
}
