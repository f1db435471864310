/*
 * Declares user data access over IRepository<User>, with asynchronous queries keyed by employee
 * id, company id or username, and one write that creates a user from company, employee, username
 * and password.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Entities.Application;
using Sydabex.Data.Persistence.BaseRepository;

namespace Sydabex.Data.Repositories.Interfaces.Applications
{
    public interface IUserRepository : IRepository<User>
    {
        Task<User> GetUserAsync(int employeeId);

        Task<bool> IsSynchronizationRequiredAsync(int employeeId);

        Task<bool> IsPasswordExistAsync(string username);

        /// <summary>
        /// Returns a list rather than a single user, so callers must handle zero or several matches
        /// for one username.
        /// </summary>
        Task<List<User>> GetUsersAsync(string username);

        Task CreateUserAsync(int companyId, int employeeId, string username, string password);

        Task<bool> IsSynchronizationConfiguredAsync(int employeeId);

        Task<bool> GetIsFirstSynchronizationAttemptAsync(int companyId, int employeeId);

        /// <summary>
        /// The company ids come back as one string rather than a collection.
        /// </summary>
        Task<string> GetSyncCompaniesIdsAsync(int companyId, int employeeId);

        Task<string> GetAvailableCompaniesIdsAsync(int companyId, int employeeId);
    }
}
