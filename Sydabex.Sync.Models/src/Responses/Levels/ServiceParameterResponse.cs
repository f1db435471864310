/*
 * Describes a service parameter of a given ServiceParameterMask type, with a string default value,
 * a deleted flag and the id of the measurement that owns it.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Sync.Models.Responses.Levels
{
    /// <summary>
    /// Parameter.
    /// </summary>
    public sealed class ServiceParameterResponse : BaseResponse
    {
        public ServiceParameterMask ParameterType { get; set; }
        public string DefaultValue { get; set; }
        public bool IsDeleted { get; set; }
        public int ServiceMeasurementId { get; set; }
    }
}
