using System;

namespace Sydabex.Core.Entity
{
    /// <summary>
    /// Base of every stored entity: the key of type T, a Guid identity shared with the server and
    /// the flag for local changes that still have to be synchronized.
    /// </summary>
    public class BaseEntity<T>
    {
        public T Id { get; set; }

        public Guid UniqueId { get; set; }

        public bool IsDirty { get; set; }

        /// <summary>
        /// The "EntityName|Id" text that DeletedEntityLookup.CreateLogEntry parses back.
        /// </summary>
        protected string ComposeDeletionInfo(string entityName)
        {
            return $"{entityName}|{Id}";
        }
    }
}
