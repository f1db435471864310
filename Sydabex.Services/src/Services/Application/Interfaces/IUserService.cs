/*
 * Manages user accounts and their synchronization settings. It covers lookup, creation and
 * password changes, flags for whether sync is configured or required and whether it is on its
 * first attempt, and two company id lists per company and employee: the companies to sync and the
 * available companies.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Entities.Application;

namespace Sydabex.Services.Services.Application.Interfaces
{
    public interface IUserService
    {
        /// <summary>
        /// Looks up a single user by employee id, while GetUsersAsync matches a username and
        /// returns a list.
        /// </summary>
        Task<User> GetUserAsync(int employeeId);

        Task<List<User>> GetUsersAsync(string username);

        Task UpdatePasswordAsync(int userId, string newPassword);

        Task CreateUserAsync(int companyId, int employeeId, string username, string password);

        Task<bool> IsSynchronizationConfiguredAsync(int employeeId);

        Task ConfigureSynchronizationAsync(int employeeId);
        
        /// <summary>
        /// Takes a user id, whereas the configure and reset calls next to it take an employee id.
        /// </summary>
        Task<bool> IsSynchronizationRequiredAsync(int userId);

        Task ResetSynchronizationRequirementAsync(int employeeId);

        Task<bool> IsPasswordExistAsync(string username);

        Task<bool> GetIsFirstSynchronizationAttemptAsync(int companyId, int employeeId);

        Task<List<int>> GetSyncCompaniesIdsAsync(int companyId, int employeeId);

        Task<List<int>> GetAvailableCompaniesIdsAsync(int companyId, int employeeId);

        Task UpdateSyncCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds);

        Task AddSyncCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds);

        Task UpdateAvailableCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds);

        Task AddAvailableCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds);

        Task UpdateFirstSynchronizationAttemptAsync(int companyId, int employeeId, bool value);
    }
}
