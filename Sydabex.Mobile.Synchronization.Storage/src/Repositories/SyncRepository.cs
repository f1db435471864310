/*
 * Reads per-company synchronization settings and counts pending local changes. Settings rows come
 * from the context's SyncSettings set. A row whose TableName is "LastSyncOnUtc" acts as a marker
 * holding the overall last-sync time, and the other rows hold per-table settings. Raw SQL queries
 * go through the injected unit of work, which maps each result row onto UnsynchronizedWorkView or
 * SelectIdsView. Most timestamp getters relabel the stored value as UTC before returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Extensions;
using Sydabex.Mobile.Synchronization.Domain.Models.Application;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Base;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Views;
using Microsoft.EntityFrameworkCore;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories;

internal sealed class SyncRepository : SynchronizationRepository<SyncSettings>, ISyncRepository
{
    /// <summary>
    /// Unit of work that runs the raw SQL queries and, in GetCompanyTableSyncSettingsAsync, gives
    /// access to the settings set through its own repository.
    /// </summary>
    private readonly ISyncUnitOfWork _uow;

    public SyncRepository(
        ISyncUnitOfWork uow,
        SynchronizationContext context)
        : base(context)
    {
        _uow = uow;
    }

    public async Task<SyncSettings> GetLastSyncOnUtcSettingAsync(int companyId, int employeeId)
    {
        // Returns the first matching marker row with its timestamp kind left as stored, unlike the
        // GetLastSyncOnUtcAsync overloads.
        return await Source.Where(item => item.TableName == "LastSyncOnUtc")
            .Where(item => item.CompanyId == companyId)
            .Where(item => item.EmployeeId == employeeId)
            .FirstOrDefaultAsync();
    }

    public Task<UnsynchronizedWorkView> GetUnsynchronizedWorkViewAsync(Type entity)
    {
        // The table name is the CLR type name, unquoted, and CreatedCount is fixed at 0, so only
        // dirty rows count as unsynchronized work.
        Task<UnsynchronizedWorkView> unsynchronizedWorkViewTask = _uow.QueryFirstAsync<UnsynchronizedWorkView>(
            "SELECT\r\n0 AS CreatedCount,\r\n(\r\n    SELECT COUNT(1)\r\n    FROM "
            + entity.Name
            + "\r\n    WHERE IsDirty = 1\r\n) AS ModifiedCount");

        return unsynchronizedWorkViewTask;
    }

    public Task<UnsynchronizedWorkView> GetUnsynchronizedWorkViewWithLocallyAddedAsync(Type entity)
    {
        // Also counts rows flagged IsLocallyAdded, so a table with 2 added rows and 3 dirty rows
        // gives CreatedCount 2 and ModifiedCount 3.
        Task<UnsynchronizedWorkView> unsynchronizedWorkViewTask = _uow.QueryFirstAsync<UnsynchronizedWorkView>(
            "SELECT\r\n(\r\n    SELECT COUNT(1)\r\n    FROM "
            + entity.Name
            + "\r\n    WHERE IsLocallyAdded = 1\r\n) AS CreatedCount,\r\n(\r\n    SELECT COUNT(1)\r\n    FROM "
            + entity.Name
            + "\r\n    WHERE IsDirty = 1\r\n) AS ModifiedCount");

        return unsynchronizedWorkViewTask;
    }

    public async Task<SyncSettings> GetSyncSettingsAsync(int companyId, string tableName)
    {
        SyncSettings syncSettings = await Source.Where(item => item.CompanyId == companyId)
            .Where(item => item.TableName == tableName).FirstOrDefaultAsync();

        if (syncSettings == null)
        {
            return null;
        }

        // SpecifyKind relabels the stored value as UTC without shifting its clock time.
        syncSettings.LastSyncOnUtc = DateTime.SpecifyKind(syncSettings.LastSyncOnUtc, DateTimeKind.Utc);

        return syncSettings;
    }

    public async Task<DateTime?> GetLastSyncOnUtcAsync(int companyId)
    {
        // Across every employee of the company, the marker row with the latest time wins.
        SyncSettings syncSettings = await Source
            .Where(item => item.TableName == "LastSyncOnUtc")
            .Where(item => item.CompanyId == companyId)
            .OrderByDescending(item => item.LastSyncOnUtc)
            .FirstOrDefaultAsync();

        if (syncSettings != null)
        {
            syncSettings.LastSyncOnUtc = DateTime.SpecifyKind(syncSettings.LastSyncOnUtc, DateTimeKind.Utc);

            return syncSettings.LastSyncOnUtc;
        }

        return null;
    }

    public async Task<DateTime?> GetLastSyncOnUtcAsync(int companyId, int employeeId)
    {
        SyncSettings syncSettings = await Source
            .Where(item => item.TableName == "LastSyncOnUtc")
            .Where(item => item.CompanyId == companyId)
            .Where(item => item.EmployeeId == employeeId)
            .FirstOrDefaultAsync();

        if (syncSettings != null)
        {
            syncSettings.LastSyncOnUtc = DateTime.SpecifyKind(syncSettings.LastSyncOnUtc, DateTimeKind.Utc);

            return syncSettings.LastSyncOnUtc;
        }

        return null;
    }

    public async Task<int[]> GetExistingEntityIdsAsync(int[] ids, string entityName)
    {
        // Wraps the name in brackets and doubles each closing bracket, so a]b becomes [a]]b]; a
        // null name yields [].
        string quotedEntityName = "[" + entityName?.Replace("]", "]]") + "]";

        IEnumerable<SelectIdsView> selectIdsView = await _uow.QueryAsync<SelectIdsView>(
            "SELECT Id FROM " + quotedEntityName + " WHERE Id in (" + ids.ToStringIds() + ")");

        // Only ids present in the table come back, so the result can be shorter than ids.
        return selectIdsView.Select(item => item.Id).ToArray();
    }

    public async Task<List<SyncSettings>> GetCompanyTableSyncSettingsAsync(int companyId)
    {
        // Excludes the marker row, so only per-table settings remain.
        return await _uow.SyncRepository.Source
            .Where(item => item.CompanyId == companyId)
            .Where(item => item.TableName != "LastSyncOnUtc")
            .ToListAsync();
    }
}
