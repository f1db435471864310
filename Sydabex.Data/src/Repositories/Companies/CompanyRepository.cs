/*
 * Reads settings and details for a single company id, plus company data reached through a set of
 * employees. Most methods project only the needed columns and take the first match, so a missing
 * company gives the type's default value (null, 0 or false) rather than an exception. Some queries
 * go through the unit of work's repositories and others through this instance's Source.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Companies;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Companies;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Companies
{
    internal sealed class CompanyRepository : Repository<Company>, ICompanyRepository
    {
        #region Member Variables

        private readonly IUnitOfWork _uow;

        #endregion

        public CompanyRepository(IUnitOfWork uow, DatabaseContext context) : base(context) => _uow = uow;

        /// <summary>
        /// Starts from employees, not companies, and builds one view per non-deleted employee among
        /// the ids. Two employees of one company therefore give two views with the same company
        /// fields, while deleted or unknown ids are left out.
        /// </summary>
        public async Task<List<CompanyDomainView>> GetCompanyDomainViewsAsync(IEnumerable<int> employeeIds)
        {
            var views = await _uow.EmployeeRepository.Source.Where(item => employeeIds.Contains(item.Id) && !item.IsDeleted).Select(item => new CompanyDomainView
            {
                CompanyId = item.Company.Id,
                Domain = item.Company.DomainName,
                CompanyName = item.Company.CompanyName,
                IncludeSydabexSpecifications = item.Company.IncludeSydabexSpecifications,
                EmployeeId = item.Id,
                IsLocked = item.IsLocked,
                LimitToolBySite = item.Company.LimitToolBySite,
                IsServiceProvider = item.Company.IsServiceProvider
            }).ToListAsync();

            return views;
        }

        /// <summary>
        /// Yields 0 when no company has the id, the same result as a stored grace period of 0.
        /// </summary>
        public async Task<int> GetGracePeriodAsync(int companyId)
        {
            return await _uow.CompanyRepository.Source.Where(item => item.Id == companyId).Select(item => item.GracePeriod).FirstOrDefaultAsync();
        }

        public Task<string> GetCompanyCultureNameAsync(int companyId)
        {
            return Source.Where(item => item.Id == companyId).Select(item => item.Currency.Culture).FirstOrDefaultAsync();
        }

        public Task<byte[]> GetCompanyLogoAsync(int companyId) => Source.Where(item => item.Id == companyId).Select(item => item.Logo).FirstOrDefaultAsync();

        public Task<string> GetAssetDisplayPriorityAsync(int companyId)
        {
            return Source.Where(item => item.Id == companyId).Select(item => item.DisplayAssetPriority).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns false both when the company does not limit tools by site and when no company has
        /// the id.
        /// </summary>
        public Task<bool> GetIsToolsLimitedBySiteAsync(int companyId)
        {
            return Source.Where(item => item.Id == companyId).Select(item => item.LimitToolBySite).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Country and State come from the shipping address, not the billing address. Employees
        /// holds every employee of the company, with no deleted or locked filter. The result is
        /// null when the id matches no company.
        /// </summary>
        public async Task<CompanyInfoView> GetCompanyInfoViewAsync(int companyId)
        {
            var view = await _uow.CompanyRepository.Source.Where(item => item.Id == companyId).Select(item => new CompanyInfoView
            {
                CompanyName = item.CompanyName,
                AlternativeName = item.AlternativeNames,
                BillingAddress = item.BillingAddress,
                ShippingAddress = item.ShippingAddress,
                Country = item.ShippingAddress.Country,
                State = item.ShippingAddress.State,
                Employees = item.Employees.ToList(),
                Logo = item.Logo
            }).FirstOrDefaultAsync();

            return view;
        }
    }
}
