/*
 * A service level inside a service group, carrying a system mode, the IsDeleted flag that IDeleted
 * requires, and an optional link to a standard.
 */
namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    using global::MeasurementCommon.Domain.Models.Standards;
    using Sydabex.Core.Entities;
    using Sydabex.Core.Lib.Enums;

    public class ServiceLevel : BaseMeasurementCommonEntity<int>, IDeleted
    {
        public ServiceSystemMode SystemMode { get; set; }
        public bool IsDeleted { get; set; }
        public int ServiceGroupId { get; set; }
        public int? StandardId { get; set; }
        public virtual Standard Standard { get; set; }
    }
}
