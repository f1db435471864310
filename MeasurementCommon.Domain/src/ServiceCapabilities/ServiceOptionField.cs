/*
 * Links a service option to a service measurement field, storing the selected value and its custom
 * field batch type.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceOptionField : BaseMeasurementCommonEntity<int>
    {
        public int ServiceMeasurementFieldId { get; set; }
        public int ServiceOptionId { get; set; }
        public string SelectedValue { get; set; }
        public CustomFieldBatchType CustomFieldBatchType { get; set; }
    }
}
