/*
 * Declares the storage contract for sync settings. It adds lookups by company, table name and
 * employee, last-sync time queries, views of unsynchronized work, and a check of which entity ids
 * exist.
 */
using Sydabex.Mobile.Synchronization.Domain.Models.Application;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Views;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces
{
    public interface ISyncRepository : ISynchronizationRepository<SyncSettings>
    {
        Task<SyncSettings> GetSyncSettingsAsync(int companyId, string tableName);

        /// <summary>
        /// Unlike GetSyncSettingsAsync, the key here is an employee id rather than a table name.
        /// </summary>
        Task<SyncSettings> GetLastSyncOnUtcSettingAsync(int companyId, int employeeId);

        /// <summary>
        /// The result is a nullable DateTime, so callers must handle the case where no value is
        /// returned.
        /// </summary>
        Task<DateTime?> GetLastSyncOnUtcAsync(int companyId);

        Task<DateTime?> GetLastSyncOnUtcAsync(int companyId, int employeeId);

        /// <summary>
        /// The entity is passed as a runtime System.Type, not as a generic argument.
        /// </summary>
        Task<UnsynchronizedWorkView> GetUnsynchronizedWorkViewAsync(System.Type entity);

        Task<UnsynchronizedWorkView> GetUnsynchronizedWorkViewWithLocallyAddedAsync(System.Type entity);

        Task<List<SyncSettings>> GetCompanyTableSyncSettingsAsync(int companyId);

        /// <summary>
        /// Takes the candidate ids and an entity name string, and returns an int array.
        /// </summary>
        Task<int[]> GetExistingEntityIdsAsync(int[] ids, string entityName);
    }
}
