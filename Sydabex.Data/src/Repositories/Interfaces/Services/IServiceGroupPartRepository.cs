/*
 * Declares the contract for ServiceGroupPart entities, adding a query for part price views.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceGroupPart;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Services
{
    public interface IServiceGroupPartRepository : IRepository<ServiceGroupPart>
    {
        /// <summary>
        /// Takes a single service group and company.
        /// </summary>
        Task<List<ServiceGroupPartPriceView>> GetServiceGroupPartPriceViewsAsync(int serviceGroupId, int companyId);
    }
}
