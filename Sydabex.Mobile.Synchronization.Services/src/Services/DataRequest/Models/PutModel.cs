/*
 * Bundles a list of items with a last-sync time and a session timestamp, and checks them in the
 * constructor before storing. A null last-sync time falls back to Constants.DefaultLastSyncOnUtc.
 * The Kind check runs after that fallback, so the default must itself be UTC or construction
 * throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Utils;

namespace Sydabex.Mobile.Synchronization.Services.Services.DataRequest.Models
{
    public sealed class PutModel<T>
    {
        public DateTime LastSyncOnUtc { get; }
        public List<T> Items { get; }
        public DateTime SessionId { get; set; }

        public PutModel(DateTime? lastSyncOnUtc, List<T> items, DateTime sessionId)
        {
            if (lastSyncOnUtc == null)
            {
                lastSyncOnUtc = Constants.DefaultLastSyncOnUtc;
            }

            // Local and Unspecified values are rejected, not converted.
            if (lastSyncOnUtc.Value.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Invalid Kind format. It should be UTC", nameof(lastSyncOnUtc));
            }

            // Enumerable.Any throws ArgumentNullException for a null list, and an empty list is
            // rejected here, so Items always holds at least one element.
            if (!items.Any())
            {
                throw new ArgumentException("Items are empty", nameof(items));
            }

            LastSyncOnUtc = lastSyncOnUtc.Value;
            Items = items;
            SessionId = sessionId;
        }
    }
}
