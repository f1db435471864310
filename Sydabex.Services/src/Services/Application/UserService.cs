/*
 * Manages the application user records held through the unit of work: password hashes,
 * synchronization flags, and the company id lists a user syncs with or may choose from. Reads go
 * straight to the user repository. Each update loads the user by employee id, changes it, then
 * calls CompleteAsync to save. Both company id lists are stored on the user as one string with ids
 * separated by '|'. They are split into integers on read and joined on write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Entities.Application;
using Sydabex.Services.Extensions;
using Sydabex.Services.Services.Application.Interfaces;

namespace Sydabex.Services.Services.Application
{
    /// <summary>
    /// Represent the service for the <see cref="User"/>.
    /// </summary>
    internal sealed class UserService : IUserService
    {
        private readonly IEncryptionService _encryptionService;
        private readonly IUnitOfWork _uow;

        #region Constructors

        public UserService(IEncryptionService encryptionService, IUnitOfWork uow)
        {
            _encryptionService = encryptionService;
            _uow = uow;
        }

        #endregion

        public async Task UpdatePasswordAsync(int userId, string newPassword)
        {
            // Unlike the other methods, which look users up by employee id, FindAsync is keyed by
            // user id. Only the hash from the encryption service is stored.
            var entEmployeePassword = await _uow.UserRepository.FindAsync(userId);
            entEmployeePassword.Password = _encryptionService.CreatePasswordHash(newPassword);
            await _uow.CompleteAsync();
        }

        public async Task<bool> IsSynchronizationRequiredAsync(int employeeId)
        {
            var isSynchronizationRequired = await _uow.UserRepository.IsSynchronizationRequiredAsync(
                employeeId);
            return isSynchronizationRequired;
        }

        public async Task ResetSynchronizationRequirementAsync(int employeeId)
        {
            // There is no null check here, unlike ConfigureSynchronizationAsync, so if
            // GetUserAsync returns null the next line throws NullReferenceException.
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            user.ResetSynchronizationRequirement();
            await _uow.CompleteAsync();
        }

        public async Task<bool> IsPasswordExistAsync(string username)
        {
            return await _uow.UserRepository.IsPasswordExistAsync(username);
        }

        public async Task CreateUserAsync(int companyId, int employeeId, string username, string password)
        {
            // A null, empty or whitespace password is not hashed; the user is created with an
            // empty string in its place.
            var encryptedPassword = string.Empty;

            if (password.IsNotNullOrWhiteSpace())
            {
                encryptedPassword = _encryptionService.CreatePasswordHash(password);
            }

            await _uow.UserRepository.CreateUserAsync(companyId, employeeId, username, encryptedPassword);
        }

        public async Task<User> GetUserAsync(int employeeId)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            return user;
        }

        public async Task<List<User>> GetUsersAsync(string username)
        {
            return await _uow.UserRepository.GetUsersAsync(username);
        }

        public async Task<bool> IsSynchronizationConfiguredAsync(int employeeId)
        {
            return await _uow.UserRepository.IsSynchronizationConfiguredAsync(employeeId);
        }

        public async Task ConfigureSynchronizationAsync(int employeeId)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);

            // When there is no user for this employee, the call does nothing: no change and no
            // save.
            if (user is null)
            {
                return;
            }

            user.ConfigureSynchronization();
            await _uow.CompleteAsync();
        }

        public async Task<bool> GetIsFirstSynchronizationAttemptAsync(int companyId, int employeeId)
        {
            return await _uow.UserRepository.GetIsFirstSynchronizationAttemptAsync(companyId, employeeId);
        }

        public async Task<List<int>> GetSyncCompaniesIdsAsync(int companyId, int employeeId)
        {
            var syncCompaniesIds = await _uow.UserRepository.GetSyncCompaniesIdsAsync(companyId, employeeId);

            // A null, empty or whitespace stored value gives an empty list.
            if (syncCompaniesIds.IsNullOrWhiteSpace())
            {
                return new List<int>();
            }

            // Example: "3|17||42" splits into "3", "17", "" and "42". The empty piece is dropped
            // and the rest parse to [3, 17, 42]. Any piece that is not an integer makes int.Parse
            // throw FormatException.
            var companiesIds = syncCompaniesIds.Split('|')
                    .Where(item => item.IsNotNullOrWhiteSpace())
                    .Select(int.Parse)
                    .ToList();
            return companiesIds;
        }

        public async Task<List<int>> GetAvailableCompaniesIdsAsync(int companyId, int employeeId)
        {
            var availableCompaniesIds = await
                    _uow.UserRepository.GetAvailableCompaniesIdsAsync(companyId, employeeId);

            if (availableCompaniesIds.IsNullOrWhiteSpace())
            {
                return new List<int>();
            }

            // Parsed the same way as the sync list above.
            var companiesIds = availableCompaniesIds.Split('|')
                    .Where(item => item.IsNotNullOrWhiteSpace())
                    .Select(int.Parse)
                    .ToList();
            return companiesIds;
        }

        public async Task UpdateSyncCompaniesIdsAsync(int companyId, int employeeId,
                List<int> syncCompanyIds)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            // Replaces the whole stored list: [3, 17] is saved as "3|17", and an empty list is
            // saved as an empty string.
            var syncCompaniesIds = string.Join("|", syncCompanyIds);
            user.SelectedCompaniesIds = syncCompaniesIds;
            await _uow.CompleteAsync();
        }

        public async Task AddSyncCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            // Passes the given ids and the user's current string to JoinCompanyIds and stores its
            // result, so the old value feeds into the new one and is not simply overwritten.
            var selectedCompaniesIds = syncCompanyIds.JoinCompanyIds(user.SelectedCompaniesIds);
            user.SelectedCompaniesIds = selectedCompaniesIds;
            await _uow.CompleteAsync();
        }

        public async Task UpdateAvailableCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            // The value is built from the current available list through JoinCompanyIds, the same
            // as in AddAvailableCompaniesIdsAsync, and not by a plain join as in
            // UpdateSyncCompaniesIdsAsync.
            var availableCompaniesIds = syncCompanyIds.JoinCompanyIds(user.AvailableCompaniesIds);
            user.AvailableCompaniesIds = availableCompaniesIds;
            await _uow.CompleteAsync();
        }

        public async Task AddAvailableCompaniesIdsAsync(int companyId, int employeeId, List<int> syncCompanyIds)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            var availableCompaniesIds = syncCompanyIds.JoinCompanyIds(user.AvailableCompaniesIds);
            user.AvailableCompaniesIds = availableCompaniesIds;
            await _uow.CompleteAsync();
        }

        public async Task UpdateFirstSynchronizationAttemptAsync(int companyId, int employeeId, bool value)
        {
            var user = await _uow.UserRepository.GetUserAsync(employeeId);
            // The given flag is stored as it is and saved at once.
            user.FirstSynchronizationAttempt = value;
            await _uow.CompleteAsync();
        }
    }
}
