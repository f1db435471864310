/*
 * Links a service option to a service parameter, reachable through the navigation property, and
 * stores the value selected for it.
 */
namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceOptionParameter : BaseMeasurementCommonEntity<int>
    {
        public int ServiceParameterId { get; set; }
        public virtual ServiceParameter ServiceParameter { get; set; }

        public int ServiceOptionId { get; set; }
        public string SelectedValue { get; set; }
    }
}
