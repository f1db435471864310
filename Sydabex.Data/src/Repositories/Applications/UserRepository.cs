/*
 * Reads and creates user login records keyed by employee, company and username, with flags and
 * company-id strings that track synchronization setup. Single-value reads take the first matching
 * row, so they return false or null when no user matches instead of failing. Creation commits
 * through the unit of work at once and sets the starting flags that the reads later report.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.EntityFrameworkCore;

using Sydabex.Core.Lib.Extensions;
using Sydabex.Entities.Application;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Persistence.Context;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Repositories.Interfaces.Applications;

namespace Sydabex.Data.Repositories.Applications {
    internal sealed class UserRepository : Repository<User>, IUserRepository {
        private readonly IUnitOfWork _uow;
        public UserRepository(IUnitOfWork uow, DatabaseContext context) : base(context) {
            _uow = uow;
        }
        /// <summary>
        /// Goes through the unit of work's UserRepository rather than Source, and returns null when
        /// the employee has no user.
        /// </summary>
        public async Task<User> GetUserAsync(int employeeId) {
            return await _uow.UserRepository.Source.Where(item => item.EmployeeId == employeeId).FirstOrDefaultAsync();
        }

        public async Task<bool> IsSynchronizationRequiredAsync(int employeeId) {
            // Returns false when the employee has no user, which looks the same as a stored false.
            return await Source.Where(item => item.EmployeeId == employeeId).Select(item => item.SynchronizationRequired).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Checks only that a non-blank password is stored; it returns false both for a blank
        /// password and for an unknown username. If several users share the username, an arbitrary
        /// one decides the result.
        /// </summary>
        public async Task<bool> IsPasswordExistAsync(string username) {
            return await Source.Where(user => user.Username == username).Select(item => item.Password.IsNotNullOrWhiteSpace()).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns every user with this username, or an empty list when there is none, unlike the
        /// other reads, which take a single row.
        /// </summary>
        public async Task<List<User>> GetUsersAsync(string username) {
            return await _uow.UserRepository.Source.Where(item => item.Username == username).ToListAsync();
        }
        /// <summary>
        /// New users start unconfigured and on their first attempt, so
        /// IsSynchronizationConfiguredAsync reports false and GetIsFirstSynchronizationAttemptAsync
        /// reports true until something changes them. CompleteAsync saves before returning, so the
        /// user is stored when the task ends.
        /// </summary>
        public async Task CreateUserAsync(int companyId, int employeeId, string username, string password) {
            var newUserLogin = new User {
                CompanyId = companyId,
                EmployeeId = employeeId,
                Username = username,
                Password = password,
                SynchronizationConfigured = false,
                FirstSynchronizationAttempt = true
            };

            _uow.UserRepository.Add(newUserLogin);
            await _uow.CompleteAsync();
        }

        public async Task<bool> IsSynchronizationConfiguredAsync(int employeeId) {
            return await _uow.UserRepository.Source.Where(item => item.EmployeeId == employeeId).Select(item => item.SynchronizationConfigured).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Matches on both company and employee, and returns false when no such user exists.
        /// </summary>
        public async Task<bool> GetIsFirstSynchronizationAttemptAsync(int companyId, int employeeId) {
            return await _uow.UserRepository.Source
                .Where(item => item.CompanyId == companyId)
                .Where(item => item.EmployeeId == employeeId)
                .Select(item => item.FirstSynchronizationAttempt)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns the stored id string unparsed, or null when no user matches the company and
        /// employee pair.
        /// </summary>
        public async Task<string> GetSyncCompaniesIdsAsync(int companyId, int employeeId) {
            return await _uow.UserRepository.Source
                .Where(item => item.CompanyId == companyId)
                .Where(item => item.EmployeeId == employeeId)
                .Select(item => item.SelectedCompaniesIds)
                .FirstOrDefaultAsync();
        }

        /// <summary>
        /// Returns the stored id string as it is, or null when no user matches the pair.
        /// </summary>
        public async Task<string> GetAvailableCompaniesIdsAsync(int companyId, int employeeId) {
            return await _uow.UserRepository.Source
                .Where(item => item.CompanyId == companyId)
                .Where(item => item.EmployeeId == employeeId)
                .Select(item => item.AvailableCompaniesIds)
                .FirstOrDefaultAsync();
        }
    }
}
