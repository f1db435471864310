namespace MeasurementCommon.Domain.Models.ServiceCapabilities
{
    /// <summary>
    /// Category-specific value that overrides either a service level parameter or a client service
    /// level parameter.
    /// </summary>
    public class ServiceParameterOverride : BaseMeasurementCommonEntity<int>
    {
        /// <summary>Specifies the default settings that can be overidden by this client's related service level. This can only be used if there is no client and client service level id.</summary>
        public int? ServiceLevelParameterId { get; set; }

        /// <summary>Specifies a ClientServiceLevelParameter to use when there is no related client service level id.</summary>
        public int? ClientServiceLevelParameterId { get; set; }

        /// <summary>
        /// The category this override applies to; Value is stored as text.
        /// </summary>
        public int CategoryId { get; set; }
        public string Value { get; set; }
        public virtual ServiceLevelParameter ServiceLevelParameter { get; set; }
        public virtual ClientServiceLevelParameter ClientServiceLevelParameter { get; set; }
    }
}
