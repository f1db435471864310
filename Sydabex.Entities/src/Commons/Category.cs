/*
 * Describes a named category in a tree, with a parent id, an optional root id, a deleted flag, a
 * CategoryType and per-company aliases.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace Sydabex.Entities.Commons
{
    public class Category : BaseEntity
    {
        public string Name { get; set; }

        /// <summary>
        /// Not nullable, so a top-level category still holds a value, 0 if never set.
        /// </summary>
        public int ParentCategoryId { get; set; }

        public int? RootCategoryId { get; set; }

        public bool Deleted { get; set; }

        public virtual ICollection<CategoryAlias> CategoryAliases { get; set; }

        public CategoryType CategoryType { get; set; }
    }
}
