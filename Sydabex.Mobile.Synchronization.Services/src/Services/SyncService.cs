using Sydabex.Mobile.Synchronization.Domain.Models.Application;
using Sydabex.Mobile.Synchronization.Services.Services.Sync.Interfaces;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Uow;
using System;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Synchronization.Services.Services
{
  /// <summary>
  /// Stores per-table last-sync timestamps that are used as the starting point for the next
  /// download.
  /// </summary>
  public class SyncService : ISyncService
  {
    /// <summary>
    /// The unit of work.
    /// </summary>
    private readonly ISyncUnitOfWork _uow;

    /// <summary>
    /// Initializes a new instance of the <see cref="SyncService"/> class.
    /// </summary>
    /// <param name="uow">Unit of work.</param>
    public SyncService(ISyncUnitOfWork uow)
    {
      _uow = uow;
    }

    /// <summary>
    /// Updates the last sync date.
    /// </summary>
    /// <param name="companyId">The company id.</param>
    /// <param name="employeeId">The employee id.</param>
    /// <param name="tableName">Name of the table.</param>
    /// <param name="lastSyncOnUtc">The last sync on UTC.</param>
    public async Task UpdateLastSyncDateAsync(int companyId, int employeeId, string tableName, DateTime lastSyncOnUtc)
    {
      // This is an upsert keyed by company and table. On first sync a row is created with IsDirty
      // set to false.
      SyncSettings syncSetting = await _uow.SyncRepository.GetSyncSettingsAsync(companyId, tableName);
      if (syncSetting is null)
      {
        SyncSettings value = new SyncSettings
        {
          CompanyId = companyId,
          EmployeeId = employeeId,
          TableName = tableName,
          IsDirty = false,
          LastSyncOnUtc = lastSyncOnUtc
        };
        syncSetting = value;
        _uow.SyncRepository.Add(syncSetting);
      }
      else
      {
        syncSetting.LastSyncOnUtc = lastSyncOnUtc;
      }
      // A single save covers both the insert and the update.
      await _uow.CompleteAsync();
    }

    /// <summary>
    /// Keeps one row per company and employee under the reserved table name "LastSyncOnUtc",
    /// separate from the per-table rows.
    /// </summary>
    public async System.Threading.Tasks.Task UpdateLastSyncOnUtcAsync(int companyId, int employeeId, DateTime lastSyncOnUtc)
    {
      SyncSettings syncSetting = await _uow.SyncRepository.GetLastSyncOnUtcSettingAsync(companyId, employeeId);
      if (syncSetting == null)
      {
        // Unlike the per-table rows, this one leaves IsDirty at its default value.
        syncSetting = new SyncSettings
        {
          TableName = "LastSyncOnUtc",
          CompanyId = companyId,
          EmployeeId = employeeId,
          LastSyncOnUtc = lastSyncOnUtc
        };
        _uow.SyncRepository.Add(syncSetting);
      }
      else
      {
        syncSetting.LastSyncOnUtc = lastSyncOnUtc;
      }
      await _uow.CompleteAsync();
    }
  }
}
