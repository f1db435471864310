/*
 * Service type tied to one catalog category, with a soft-delete flag; ServiceTaskPrice may
 * reference it optionally.
 */
using Sydabex.Core.Lib.Enums;
using ServiceOrderCommon.Domain.Models.Catalog;
namespace ServiceOrderCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceType : BaseServiceOrderCommonEntity<int>
    {
        public int CategoryId { get; set; }

        public virtual Category Category { get; set; }
        public bool IsDeleted { get; set; }
    }
}
