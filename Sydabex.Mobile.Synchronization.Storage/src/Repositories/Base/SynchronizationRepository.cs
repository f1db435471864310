/*
 * Keeps the synchronization context's copy of an entity set in step with server data. Incoming
 * objects are cast to TEntity, and any stored rows with the same Id are removed before the new
 * ones are added. Ids deleted on the server are also removed by loading and dropping the matching
 * rows. Changes are only staged on the context here.
 */
using Sydabex.Core.Persistance.BaseRepository;
using Sydabex.Database.Interfaces;
using Sydabex.Mobile.Synchronization.Domain.Models.Measurements;
using Sydabex.Mobile.Synchronization.Storage.Persistance.Context;
using Sydabex.Mobile.Synchronization.Storage.Repositories.Interfaces;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Storage.Repositories.Base
{
    internal class SynchronizationRepository<TEntity> : Repository<TEntity>, ISynchronizationRepository<TEntity>
        where TEntity : BaseEntity<int>, new()
    {
        public SynchronizationRepository(SynchronizationContext context)
            : base(context)
        {

        }

        /// <summary>
        /// Only Ids that exist in Source are loaded and removed, so unknown Ids are ignored.
        /// </summary>
        public async Task RemoveServerDeletedAsync(IEnumerable<int> entityIds)
        {
            var existingEntities = await Source.Where(item => entityIds.Contains(item.Id)).ToArrayAsync();

            Source.RemoveRange(existingEntities);
        }

        private Task<TEntity[]> GetExistingEntitiesAsync(IEnumerable<int> ids)
        {
            return Source.Where(item => ids.Contains(item.Id)).ToArrayAsync();
        }

        public async Task AddSynchronizedEntitiesToContextAsync(object[] entityObjects, string tableName)
        {
            // A null or empty batch returns without touching the context.
            if (null == entityObjects || !entityObjects.Any())
                return;

            // Objects that are not TEntity are dropped by the `as` cast and the null filter.
            var entities = entityObjects
                .Select(item => item as TEntity)
                .Where(item => item != null)
                .ToArray();

            // One entity is kept per Id, so Ids 5, 5 and 7 give two entities, with Ids 5 and 7.
            // OfflineOrderNumber batches skip this step and keep repeated Ids.
            if (tableName != "OfflineOrderNumber")
                entities = entities.DistinctBy(item => item.Id).ToArray();

            if (entities.Any(item => item == null))
                return;

            IEnumerable<int> ids = entities.Select(item => item.Id);

            // Existing rows are removed and the incoming ones added, so each Id ends up holding
            // the server copy.
            var existingEntites = await GetExistingEntitiesAsync(ids);

            // For MeasurementTool, each existing row has its MainMeasurementToolId cleared before
            // the rows are removed.
            if (tableName != null && tableName == "MeasurementTool")
                existingEntites = this.RemoveMeasurementTools(existingEntites);

            RemoveRange(existingEntites);
            AddRange(entities);
        }

        /// <summary>
        /// Each object is cast to TEntity and the whole array is passed to RemoveRange. The
        /// tableName argument is not read.
        /// </summary>
        public void RemoveSynchronizedEntitiesFromContext(object[] entityObjects, string tableName)
        {
            var entities = entityObjects
                .Select(item => item as TEntity)
                .ToArray();

            RemoveRange(entities);
        }

        private TEntity[] RemoveMeasurementTools(TEntity[] entityObjects)
        {
            foreach (var entity in entityObjects)
                if ((entity as MeasurementTool).MainMeasurementToolId != null)
                    (entity as MeasurementTool).MainMeasurementToolId = null;

            return entityObjects;
        }
    }
}
