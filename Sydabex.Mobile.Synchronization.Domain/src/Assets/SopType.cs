/*
 * Entity for a company's Sop type; a set ParentSopTypeId nests it under another type.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class SopType : BaseEntity
    {
        public string Title { get; set; }
        public int CompanyId { get; set; }
        public int? ParentSopTypeId { get; set; }
    }
}
