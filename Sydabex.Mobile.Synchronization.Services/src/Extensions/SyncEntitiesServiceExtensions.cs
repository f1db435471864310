/*
 * Helpers for applying a server's per-item insert results to local entities. Each NewItem pairs a
 * local OriginalId with a ServerId and an OperationType. The id getters keep only Inserted items,
 * and UpdatePrimaryKeyFromServerAddedEntities rewrites local Ids to server Ids in place.
 * SelectByIds and GetEntityByServerId then look entities up by id.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;

namespace Sydabex.Mobile.Synchronization.Services.Extensions
{
    internal static class SyncEntitiesServiceExtensions
    {
        public static int[] GetOriginalIdsFromInserted(this ICollection<NewItem> newItems)
            => newItems.Where(item => item.OperationType == OperationType.Inserted)
                       .Select(item => item.OriginalId)
                       .ToArray();

        public static int?[] GetOriginalNullableIdsFromInserted(this ICollection<NewItem> newItems)
            => newItems.Where(item => item.OperationType == OperationType.Inserted)
                       .Select(item => (int?)item.OriginalId)
                       .ToArray();

        /// <summary>
        /// Picks items the server reported as duplicated; the enum member is DuplicateFound.
        /// </summary>
        public static int[] GetOriginalIdsFromDuplicated(this List<NewItem> addedItems)
            => addedItems.Where(item => item.OperationType == OperationType.DuplicateFound)
                         .Select(item => item.OriginalId)
                         .ToArray();

        /// <summary>
        /// Lazily filtered; ids is searched once per entity on each enumeration, so a deferred ids
        /// query is re-run each time.
        /// </summary>
        public static IEnumerable<TEntity> SelectByIds<TEntity>(this ICollection<TEntity> entities, IEnumerable<int> ids)
            where TEntity : BaseEntity
            => entities.Where(item => ids.Contains(item.Id));

        /// <summary>
        /// Compares each int Id against nullable ids, so null entries never match.
        /// </summary>
        public static IEnumerable<TEntity> SelectByIds<TEntity>(this ICollection<TEntity> entities, IEnumerable<int?> ids)
            where TEntity : BaseEntity
            => entities.Where(item => ids.Contains(item.Id));

        /// <summary>
        /// Entities with no Inserted match keep their Id. For example, an entity with Id 5 and an
        /// Inserted item with OriginalId 5 and ServerId 120 ends with Id 120. If several Inserted
        /// items share an OriginalId, the first one wins.
        /// </summary>
        public static void UpdatePrimaryKeyFromServerAddedEntities<T>(this ICollection<T> entities,
                                                                      ICollection<NewItem> serverUpdatedItems)
            where T : BaseEntity
        {
            foreach (var entity in entities)
            {
                var updateInfo = serverUpdatedItems.Where(item => item.OperationType == OperationType.Inserted)
                                                   .FirstOrDefault(item => item.OriginalId == entity.Id);
                if (updateInfo != null)
                {
                    entity.Id = updateInfo.ServerId;
                }
            }
        }

        public static NewItem[] GetInserted(this ICollection<NewItem> newItems)
            => newItems.Where(item => item.OperationType == OperationType.Inserted)
                       .ToArray();

        /// <summary>
        /// First throws InvalidOperationException when no entity has this Id.
        /// </summary>
        public static TEntity GetEntityByServerId<TEntity>(this ICollection<TEntity> entities, int serverId)
            where TEntity : BaseEntity
            => entities.First(item => item.Id == serverId);
    }
}
