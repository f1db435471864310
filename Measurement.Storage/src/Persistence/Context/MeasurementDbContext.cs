/*
 * Opens the measurement SQLite database and wraps SaveChangesAsync with bookkeeping. Before the
 * base save, modified entities are flagged dirty and timestamped, qualifying deletions become
 * descriptors, and added entities get a fresh UniqueId and the locally-added flag. The deletion
 * event is published once the base save returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MeasurementCommon.Domain.Models;
using Measurement.Storage.Mapping.Standards;
using Measurement.Storage.Mapping.Tools;
using Measurement.Storage.Mapping.Uncertainties;
using Microsoft.EntityFrameworkCore;
using Sydabex.Core.Entities;
using Sydabex.Core.Events;
using Sydabex.Core.Lib.Measurements.MeasurementForm;
using Sydabex.Core.Shared.Measurements.MeasurementForm.BaseCalculation.Models;
using Sydabex.Data.Views.ToolRange;
using Sydabex.Database.Context;
using Sydabex.Database.Interfaces;
using Sydabex.Services.Descriptors.Common;
using Sydabex.Services.Events.Commons;

namespace Measurement.Storage.Persistence.Context
{
    public sealed class MeasurementDbContext : DatabaseContextBase<MeasurementDbContext>
    {
        private readonly ISqLite _sqLite;
        private readonly IEventPublisher _eventPublisher;
        public MeasurementDbContext(ISqLite sqLite, IEventPublisher eventPublisher)
        {
            _sqLite = sqLite;
            _eventPublisher = eventPublisher;
        }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // The database file path is read from the ISqLite service when this context instance
            // is configured.
            optionsBuilder.UseSqlite($"Filename={_sqLite.DbPath}");
            base.OnConfiguring(optionsBuilder);
        }

        protected override List<Type> AdditionalQueryTypes()
        {
            // Hands four view types to the base context as extra query types, in a new list on
            // each call.
            return GetPclQueryViewTypes();
        }

        public override async Task<int> SaveChangesAsync(
            CancellationToken cancellationToken = default)
        {
            // Only entities deriving from BaseMeasurementCommonEntity<int> are handled here; other
            // modified entries pass through untouched.
            var entities = ChangeTracker.Entries()
                .Where(item => item.State == EntityState.Modified)
                .Select(item => item.Entity as BaseMeasurementCommonEntity<int>)
                .Where(item => item != null).ToList();

            foreach (var entity in entities)
            {
                // The maps do not store IsLocallyAdded, so loading does not set it. It is set to
                // true only for added entities further down.
                if (!entity!.IsLocallyAdded)
                {
                    entity.IsDirty = true;
                }

                // The stamp reaches the row only where the map keeps UpdatedOnUtc. Parameter,
                // Tool, ToolRange and others ignore it, so for them it stays in memory.
                if (entity is IUpdatedOnUtc uptOnUtc)
                {
                    uptOnUtc.UpdatedOnUtc = DateTime.UtcNow;
                }
            }

            // Deletions must be read now, because the base save detaches deleted entries. For
            // example, a deleted Tool with Id 7 and IsLocallyAdded false yields the descriptor
            // ("Tool", 7).
            var deletedBases = this.ChangeTracker.Entries()
                .Where(item => item.State == EntityState.Deleted)
                .Where(item => item.Entity is BaseMeasurementCommonEntity<int> baseEntity && !baseEntity.IsLocallyAdded)
                .Select(item => item.Entity as BaseMeasurementCommonEntity<int>)
                .Where(item => item != null).ToArray();

            // No event is published when nothing qualifying was deleted. The event goes out only
            // after the base save has succeeded.
            var deletedItems = new List<DeletedItemDescriptor>();
            if (deletedBases!.Any())
            {
                deletedItems = deletedBases.Select(item => new DeletedItemDescriptor(item!.GetType().Name, item.Id))
                    .ToList();
            }

            var addedEntities = this.ChangeTracker.Entries()
                .Where(item => item.State == EntityState.Added)
                .Select(item => item.Entity as BaseMeasurementCommonEntity<int>)
                .Where(item => item != null).ToList();

            // This runs before the base save so the new UniqueId is part of what it writes. Later
            // saves of this instance then skip the dirty flag and the deletion event.
            foreach (var entityBase in addedEntities!)
            {
                entityBase!.UniqueId = Guid.NewGuid();
                entityBase.IsLocallyAdded = true;
            }

            // The count from the base save is returned unchanged.
            var result = await base.SaveChangesAsync(cancellationToken);
            if (deletedItems.Any())
            {
                await _eventPublisher.PublishAsync(new DeletedItemEvent(deletedItems));
            }

            return result;
        }

        protected override string ModelsLocationNamespace { get; } = "Measurement.Storage.Mapping";

        private static List<Type> GetPclQueryViewTypes()
        {
            var views = new List<Type>()
            {
                typeof(MeasurementPointToleranceView),
                typeof(MeasurementPointView),
                typeof(MeasurementSetView),
                typeof(ToolRangeSelectorView)
            };

            return views;
        }
    }
}
