/*
 * Company-owned category for Sops, with a title and an optional parent type id that has no
 * navigation property here.
 */
using Sydabex.Core.Entity;
using Sydabex.Entities.Companies;
using System.Collections.Generic;

namespace Sydabex.Entities.Assets
{
    public class SopType : BaseEntity
    {
        public string Title { get; set; }
        public int CompanyId { get; set; }
        public int? ParentSopTypeId { get; set; }

        public virtual Company Company { get; set; }
        public virtual ICollection<Sop> Sops { get; set; }
    }
}
