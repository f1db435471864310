/*
 * Declares the contract for ServiceType entities, adding a category-view query.
 */
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceLevels;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Data.Repositories.Interfaces.Services
{
    public interface IServiceTypeRepository : IRepository<ServiceType>
    {
        /// <summary>
        /// Takes a company and a batch of service level ids.
        /// </summary>
        Task<List<ServiceLevelCategoryView>> GetServiceLevelCategoryViewsAsync(int companyId, int[] serviceLevelIds);
    }
}
