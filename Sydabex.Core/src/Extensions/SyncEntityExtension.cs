using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Sync.Entities.Put.ServerOutput;

namespace Sydabex.Core.Extensions
{
    public static class SyncEntityExtension
    {
        /// <summary>
        /// Drops the entries the server left unchanged (OperationType None).
        /// </summary>
        public static void RemoveNotChangedItems(this List<NewItem> newItems)
        {
            newItems.RemoveAll(item => item.OperationType == OperationType.None);
        }

        /// <summary>
        /// The entities whose local id the server reported as changed.
        /// </summary>
        public static List<TEntity> GetChangedEntities<TEntity>(this IEnumerable<TEntity> entities, IEnumerable<int> changedIds)
            where TEntity : BaseEntity
        {
            var ids = new HashSet<int>(changedIds);
            return entities.Where(item => ids.Contains(item.Id)).ToList();
        }
    }
}
