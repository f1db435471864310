/*
 * Records a deleted entity by name and id; CreateLogEntry builds one from a pipe-separated string.
 */
using Sydabex.Core.Entity;
using System;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Commons
{
    public class DeletedEntityLookup : BaseEntity
    {
        public string EntityName { get; set; }
        public int EntityId { get; set; }

        public static DeletedEntityLookup CreateLogEntry(string deletionInfo)
        {
            // "Asset|42" splits into two parts, giving EntityName Asset and EntityId 42.
            var array = deletionInfo.Split('|');

            // Any other part count throws, and a non-numeric id makes int.Parse throw.
            if (array.Length != 2)
            {
                throw new ArgumentException("deletionInfo argument should contain only data from GetDeleteInfo method");
            }

            return new DeletedEntityLookup()
            {
                EntityId = int.Parse(array[1]),
                EntityName = array[0],
            };
        }
    }
}
