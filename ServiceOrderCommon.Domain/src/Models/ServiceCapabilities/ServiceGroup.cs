/*
 * Company-owned group that service levels and options point to by ServiceGroupId, with soft
 * deletion and a vendor specification-selection flag.
 */
namespace ServiceOrderCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceGroup : BaseServiceOrderCommonEntity<int>
    {
        public int CompanyId { get; set; }
        public string ServiceGroupName { get; set; }
        public bool IsDeleted { get; set; }
        public bool AllowVendorSelectSpecifications { get; set; }
    }
}
