/*
 * Collects the Id of each entity into an array with duplicate ids removed; an empty sequence gives
 * an empty array.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Services.Extensions
{
    public static class ListExtension
    {
        public static int[] SelectIds<TEntity>(this IEnumerable<TEntity> entities)
            where TEntity : BaseEntity
        {
            var result = entities.Select(item => item.Id)
                                 .Distinct()
                                 .ToArray();

            return result;
        }
    }
}
