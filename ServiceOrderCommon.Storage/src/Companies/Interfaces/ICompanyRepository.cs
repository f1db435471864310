/*
 * Adds to the shared int-keyed repository for Company two lookups, each of which maps one company
 * id to a non-nullable int.
 */
using ServiceOrderCommon.Domain.Models.Companies;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Companies.Interfaces
{
    public interface ICompanyRepository : IBaseOrderRepository<Company>
    {
        Task<int> GetGracePeriodAsync(int companyId);
        Task<int> GetCurrencyIdAsync(int companyId);
    }
}
