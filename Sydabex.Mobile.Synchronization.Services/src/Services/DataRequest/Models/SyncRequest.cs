using System;
using Sydabex.Core.Utils;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models
{
    /// <summary>
    /// Immutable from outside except through UpdateLastSyncId and UpdateLastSyncOnUtc; instances
    /// are built only by Create or CreateCopy.
    /// </summary>
    public sealed class SyncRequest
    {
        public int? LastSyncId { get; private set; }
        public int? Take { get; private set; }

        /// <summary>
        ///     Indicates when the current sync operation began.
        ///     Note: It must be provided in UTC time format.
        /// </summary>
        public DateTime StartSyncOnUtc { get; private set; }

        /// <summary>
        ///    The last time device performed sync operation.
        ///    Note: It must be provided in UTC time format.
        /// </summary>
        public DateTime LastSyncOnUtc { get; private set; }
        public int[] ClientCompanyIds { get; private set; }
        public bool GetVendorCompanyData { get; private set; }

        /// <summary>
        ///     Updates last sync id.
        /// </summary>
        /// <param name="lastSyncId">Sync ID should be 1 or higher</param>
        /// <exception cref="ArgumentException">Sync ID should be 1 or higher</exception>
        public void UpdateLastSyncId(int lastSyncId)
        {
            // Zero and negatives are rejected, so once set LastSyncId is always 1 or higher; it
            // starts as null from Create.
            if (lastSyncId < 1)
            {
                throw new ArgumentException("Should be 1 or more", nameof(lastSyncId));
            }
            LastSyncId = lastSyncId;
        }

        /// <summary>
        /// Creates Sync Request object
        /// </summary>
        /// <param name="startSyncOnUtc">Beginning of sync operation</param>
        /// <param name="lastSyncOnUtc">Date of last sync operation</param>
        /// <param name="clientCompanyIds">Client companies IDs</param>
        /// <param name="recordsCountInRequest">The max amount of records to be requested from db</param>
        /// <param name="getVendorCompanyData">Indicates whether to bring data related to vendor company </param>
        public static SyncRequest Create(
            DateTime startSyncOnUtc, 
            DateTime? lastSyncOnUtc, 
            int[] clientCompanyIds, 
            int? recordsCountInRequest = null,
            bool getVendorCompanyData = false)
        {
            // A missing or too-early date is raised to Constants.DefaultLastSyncOnUtc before the
            // Kind check, so that default must itself be UTC or Create throws.
            if (!lastSyncOnUtc.HasValue || lastSyncOnUtc.Value < Constants.DefaultLastSyncOnUtc)
            {
                lastSyncOnUtc = Constants.DefaultLastSyncOnUtc;
            }

            // Both dates must carry DateTimeKind.Utc; a Local or Unspecified value throws rather
            // than being converted.
            if (startSyncOnUtc.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Invalid Kind format. It should be UTC", nameof(startSyncOnUtc));
            }
            if (lastSyncOnUtc.Value.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Invalid Kind format. It should be UTC", nameof(lastSyncOnUtc));
            }

            // Take defaults to 250 records per request, and a null company list becomes an empty
            // array so ClientCompanyIds is never null.
            var syncRequest = new SyncRequest
            {
                LastSyncId = null,
                Take = recordsCountInRequest ?? Constants.SyncDefaultTakeRecords,
                StartSyncOnUtc = startSyncOnUtc,
                LastSyncOnUtc = lastSyncOnUtc.Value,
                ClientCompanyIds = clientCompanyIds ?? new int[0],
                GetVendorCompanyData = getVendorCompanyData
            };
            return syncRequest;
        }

        /// <summary>
        /// Null arguments keep the current values; the copy shares the same ClientCompanyIds array
        /// rather than cloning it.
        /// </summary>
        public SyncRequest CreateCopy(
            bool? getVendorCompanyData = null,
            int[] clientCompanyIds = null)
        {
            var syncRequest = new SyncRequest
            {
                ClientCompanyIds = clientCompanyIds ?? ClientCompanyIds,
                GetVendorCompanyData = getVendorCompanyData ?? GetVendorCompanyData,
                LastSyncId = LastSyncId,
                LastSyncOnUtc = LastSyncOnUtc,
                StartSyncOnUtc = StartSyncOnUtc,
                Take = Take
            };
            return syncRequest;
        }

        /// <summary>
        /// Unlike Create, this applies no UTC check and no lower bound.
        /// </summary>
        public void UpdateLastSyncOnUtc(DateTime dateTime)
        {
            LastSyncOnUtc = dateTime;
        }
    }
}
