/*
 * Serves company lookups and company deletion through the company repository of a shared unit of
 * work. Most reads forward the call and hand back the repository's task unchanged. Deletion loads
 * the entities for the given ids, marks them for removal and then commits, so nothing is written
 * until CompleteAsync runs. The sponsored flag is read by building an EF Core query on the
 * repository's Source instead.
 */
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Companies;
using Sydabex.Entities.Companies;
using Sydabex.Services.Services.Companies.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Services.Services.Companies
{
    internal sealed class CompanyService : ICompanyService
    {
        private readonly IUnitOfWork _uow;

        public CompanyService(IUnitOfWork uow)
        {
            _uow = uow;
        }

        public async Task<List<CompanyDomainView>> GetCompanyDomainViewsAsync(IEnumerable<int> employeeIds)
        {
            return await _uow.CompanyRepository.GetCompanyDomainViewsAsync(employeeIds);
        }

        public async Task DeleteCompaniesAsync(IEnumerable<int> companyIds)
        {
            var companies = await _uow.CompanyRepository.GetEntitiesAsync(companyIds.ToArray());

            _uow.CompanyRepository.RemoveRange(companies);

            // Only this commit persists the removal; without it the companies stay marked for
            // deletion in the unit of work.
            await _uow.CompleteAsync();
        }

        public Task<string> GetCompanyCultureNameAsync(int companyId)
        {
            return _uow.CompanyRepository.GetCompanyCultureNameAsync(companyId);
        }

        public Task<CompanyInfoView> GetCompanyInfoAsync(int companyId)
        {
            return _uow.CompanyRepository.GetCompanyInfoViewAsync(companyId);
        }

        public Task<byte[]> GetCompanyLogoAsync(int companyId)
        {
            return _uow.CompanyRepository.GetCompanyLogoAsync(companyId);
        }

        public Task<string> GetAssetDisplayPriorityAsync(int companyId)
        {
            return _uow.CompanyRepository.GetAssetDisplayPriorityAsync(companyId);
        }

        public Task<bool> GetIsToolsLimitedBySiteAsync(int companyId)
        {
            return _uow.CompanyRepository.GetIsToolsLimitedBySiteAsync(companyId);
        }
        public Task<bool> GetIsSponsoredAsync(int companyId)
        {
            // Projects only the IsSponsored value of the matching row, and FirstOrDefaultAsync
            // yields false when no company has that id.
            return _uow.CompanyRepository.Source
                .Where(item => item.Id == companyId)
                .Select(item => item.IsSponsored)
                .FirstOrDefaultAsync();
        }

    }
}
