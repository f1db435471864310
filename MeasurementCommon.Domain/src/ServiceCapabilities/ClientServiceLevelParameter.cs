/*
 * Stores the value one client selected for a service parameter within a service level; the
 * parameter and the client each have an id and a navigation property.
 */
namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    using global::MeasurementCommon.Domain.Models.Clients;

    public class ClientServiceLevelParameter : BaseMeasurementCommonEntity<int>
    {
        public int ServiceParameterId { get; set; }
        public virtual ServiceParameter ServiceParameter { get; set; }
        public int ServiceLevelId { get; set; }
        public int ClientId { get; set; }
        public virtual ClientVendor Client { get; set; }
        public string SelectedValue { get; set; }
    }
}
