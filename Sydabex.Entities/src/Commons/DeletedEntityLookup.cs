using Sydabex.Core.Entity;
using System;

namespace Sydabex.Entities.Commons
{
    /// <summary>
    /// Keep track of deleted entities that need client side synchronizations.
    /// Number of entities are small, easy to sync during sychronization. So by adding this entity
    /// during deleting, we are able to track such deleted entities. 
    /// </summary>
    public class DeletedEntityLookup : BaseEntity
    {
        /// <summary>
        /// Pairs with EntityId to name the deleted row for client sync.
        /// </summary>
        public string EntityName { get; set; }

        public int EntityId { get; set; }

        /// <summary>
        /// Parses "EntityName|EntityId", e.g. "Asset|42" gives name "Asset", id 42.
        /// </summary>
        public static DeletedEntityLookup CreateLogEntry(string deletionInfo)
        {
            //entityName
            //entityId
            string[] arr = deletionInfo.Split(new char[] { '|' });

            // Exactly one separator is required; extra '|' in the name is rejected here.
            if (arr.Length != 2)
            {
                throw new ArgumentException("deletionInfo argument should contain only data from GetDeleteInfo method");
            }

            // int.Parse throws FormatException if the id part is not a whole number.
            DeletedEntityLookup item = new DeletedEntityLookup
            {
                EntityId = int.Parse(arr[1]),
                EntityName = arr[0]
            };

            return item;
        }
    }
}
