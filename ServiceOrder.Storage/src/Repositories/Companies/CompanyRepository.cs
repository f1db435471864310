/*
 * Reads a company's grace period or currency id, each as a single projected column from the query
 * that GetEntityAsSource builds for the id.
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
    public class CompanyRepository : BaseOrderRepository<Company>, ICompanyRepository
    {
        public CompanyRepository(OrderDbContext context) : base (context)
        {
        }

        public async Task<int> GetGracePeriodAsync(int companyId)
        {
            var entity = GetEntityAsSource(companyId);
            // FirstAsync throws an InvalidOperationException when no row matches, so an unknown
            // company id fails here instead of returning 0; GetCurrencyIdAsync does the same.
            return await entity.Select(item => item.GracePeriod).FirstAsync();
        }

        public async Task<int> GetCurrencyIdAsync(int companyId)
        {
            var entity = GetEntityAsSource(companyId);
            return await entity.Select(item => item.CurrencyId).FirstAsync();
        }
    }
}
