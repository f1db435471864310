using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Sydabex.Core.Entities;

namespace Sydabex.Mobile.Synchronization.Storage.Extensions
{
    /// <summary>
    /// Contains extensions methods for <see cref="EntityEntry"/>.
    /// </summary>
    public static class EntityEntryExtension
    {
        /// <summary>
        /// Select entities that has the <see cref="EntityState"/> equal to <see cref="EntityState.Added"/>.
        /// </summary>
        /// <param name="entries"><see cref="IEnumerable{EntityEntry}"/>.</param>
        /// <returns><see cref="IEnumerable{EntityEntry}"/>.</returns>
        public static IEnumerable<EntityEntry> SelectAdded(this IEnumerable<EntityEntry> entries)
        {
            return entries.Where(item => item.State == EntityState.Added);
        }

        /// <summary>
        /// Update the added entities with system fields like create on.
        /// </summary>
        /// <param name="dbEntries"><see cref="IEnumerable{EntityEntry}"/>.</param>
        public static void UpdateNewEntities(this IEnumerable<EntityEntry> dbEntries)
        {
            // Each timestamp is read from DateTime.UtcNow separately, so the two stamps on one
            // entity can differ by a few ticks.
            foreach (var item in dbEntries)
            {
                if (item.Entity is IUpdatedOnUtc dateUpdated)
                {
                    // A value left at default(DateTime) counts as unset; any non-default value,
                    // including one set by the caller, is kept.
                    if (dateUpdated.UpdatedOnUtc == default(DateTime))
                        dateUpdated.UpdatedOnUtc = DateTime.UtcNow;
                }

                // An entity may implement either interface, both or neither; an entity without
                // ICreatedOnUtc skips only the creation stamp.
                if (!(item.Entity is ICreatedOnUtc dateCreated))
                    continue;

                if (dateCreated.CreatedOnUtc == default(DateTime))
                    dateCreated.CreatedOnUtc = DateTime.UtcNow;
            }
        }
    }
}
