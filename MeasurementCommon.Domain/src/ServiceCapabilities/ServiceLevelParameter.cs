/*
 * Stores the selected value of one service parameter for a service level; it matches the
 * client-specific variant but has no client.
 */
namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceLevelParameter : BaseMeasurementCommonEntity<int>
    {
        public int ServiceParameterId { get; set; }
        public int ServiceLevelId { get; set; }
        public string SelectedValue { get; set; }
        public virtual ServiceParameter ServiceParameter { get; set; }
    }
}
