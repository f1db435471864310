/*
 * Declares the contract for ServiceTask entities, adding task-view queries by service level or
 * service group and company.
 */
using Sydabex.Core.Lib.Models.Services;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.ServiceTasks;
using Sydabex.Entities.Levels;
using System.Collections.Generic;
using System.Threading.Tasks;
namespace Sydabex.Data.Repositories.Interfaces.ServiceTasks
{
    public interface IServiceTaskRepository : IRepository<ServiceTask>
    {
        Task<List<ServiceTaskInfoView>> GetServiceTaskInfoViewsAsync(int[] serviceLevelIds, int companyId);
        /// <summary>
        /// clientCompanyId defaults to null, so callers may leave it out.
        /// </summary>
        Task<List<ServiceTaskView>> GetLevelServiceTaskViewsAsync(int serviceGroupId, int vendorCompanyId, int? clientCompanyId = null);
        /// <summary>
        /// clientCompanyId has no default here and must be passed explicitly, even when it is null.
        /// </summary>
        Task<List<ServiceTaskView>> GetOptionsServiceTaskViewsAsync(int serviceLevelId, int vendorCompanyId, int? clientCompanyId);
    }
}
