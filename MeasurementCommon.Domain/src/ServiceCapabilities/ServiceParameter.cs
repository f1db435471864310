/*
 * Defines one parameter of a service measurement by its mask type and default value, with a flag
 * marking it deleted.
 */
using Sydabex.Core.Lib.Enums;

namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    public class ServiceParameter : BaseMeasurementCommonEntity<int>
    {
        public ServiceParameterMask ParameterType { get; set; }
        public string DefaultValue { get; set; }
        public bool IsDeleted { get; set; }
        public int ServiceMeasurementId { get; set; }
    }
}
