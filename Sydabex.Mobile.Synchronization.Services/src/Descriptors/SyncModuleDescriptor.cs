/*
 * Holds the inputs and progress state for synchronizing one module, and turns download counts into
 * progress text sent through OnSyncing. Both notification methods invoke OnSyncing directly, so it
 * must be set first. StartSyncDate can be moved with UpdateStartSyncDate, while RealStartSyncDate
 * keeps the constructor value. CreateForInternal copies the descriptor scoped to the company's own
 * id.
 */
using System;
using System.Linq;
using Sydabex.Core.Utils;

namespace Sydabex.Mobile.Synchronization.Services.Descriptors
{
    public sealed class SyncModuleDescriptor
    {
        private DateTime? _lastSyncOnUtc;

        public SyncModuleDescriptor(DateTime startSyncDate, DateTime? lastSyncOnUtc)
        {
            StartSyncDate = startSyncDate;
            LastSyncOnUtc = lastSyncOnUtc;
            RealStartSyncDate = startSyncDate;
        }

        public Action<string> OnSyncing { get; set; }
        public string Token { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public string Domain { get; set; }
        public DateTime StartSyncDate { get; private set; }
        public DateTime RealStartSyncDate { get; }
        public int SynchronizingModuleNumber { get; private set; }

        public void UpdateSynchronizingModuleOrdinalNumber(int number)
        {
            SynchronizingModuleNumber = number;
        }

        public DateTime? LastSyncOnUtc
        {
            // When nothing was stored, returns Constants.DefaultLastSyncOnUtc instead of null.
            get => _lastSyncOnUtc ?? Constants.DefaultLastSyncOnUtc;
            private set => _lastSyncOnUtc = value;
        }

        public int[] ClientCompanyIds { get; set; }

        /// <summary>
        /// True when ClientCompanyIds is null or empty.
        /// </summary>
        public bool IsInternalSynchronization => ClientCompanyIds == null || !ClientCompanyIds.Any();

        /// <summary>
        /// Both dates carry over: RealStartSyncDate through the constructor and StartSyncDate by
        /// assignment. ClientCompanyIds becomes just CompanyId, so IsInternalSynchronization is
        /// false on the copy. LastSyncOnUtc is read through the getter, so the copy stores the
        /// default instead of null.
        /// </summary>
        public SyncModuleDescriptor CreateForInternal() => new SyncModuleDescriptor(RealStartSyncDate, LastSyncOnUtc)
        {
            CompanyId = CompanyId,
            EmployeeId = EmployeeId,
            Domain = Domain,
            StartSyncDate = StartSyncDate,
            ClientCompanyIds = new[] { CompanyId },
            SynchronizingModuleNumber = SynchronizingModuleNumber,
            LastSyncOnUtc = LastSyncOnUtc,
            OnSyncing = OnSyncing,
            Token = Token,
        };

        public void UpdateStartSyncDate(DateTime startSyncDate)
            => StartSyncDate = startSyncDate;

        /// <summary>
        /// Counts of zero or less send nothing. A null id fails the lifted comparison, so count 5
        /// with ids 3 and 9 gives the range message, but count 5 without ids gives the short form
        /// ending in ...5.
        /// </summary>
        public void PushNotificationAboutVendorData(string dataName, int downloadedCount, int? firstClientCompanyId = null, int? lastClientCompanyId = null)
        {
            if (downloadedCount <= 0)
            {
                return;
            }

            if (firstClientCompanyId > 0 && lastClientCompanyId > 0)
            {
                this.OnSyncing(
                                  $"Downloading vendor {downloadedCount} {dataName} for client companies {firstClientCompanyId} ... {lastClientCompanyId}");
                return;
            }

            this.OnSyncing($"Downloading {dataName}...{downloadedCount}");
        }

        public void PushNotificationAboutClientsData(string dataName, int firstClientCompanyId, int lastClientCompanyId)
        {
            if (firstClientCompanyId <= 0 || lastClientCompanyId <= 0)
            {
                return;
            }

            this.OnSyncing($"Downloading client {dataName} for companies {firstClientCompanyId} ... {lastClientCompanyId}");
        }
    }
}
