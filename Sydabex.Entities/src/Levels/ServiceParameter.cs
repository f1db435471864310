/*
 * Defines one parameter of a service measurement with its type and default value;
 * ServiceOptionParameter, ServiceLevelParameter and ClientServiceLevelParameter rows refer back to
 * it.
 */
using System.Collections.Generic;
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Entities.Levels
{
    public class ServiceParameter : BaseEntity
    {
        public ServiceParameterMask ParameterType { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// A plain flag on the row; nothing in this class removes linked rows when it is true.
        /// </summary>
        public bool IsDeleted { get; set; }

        public int ServiceMeasurementId { get; set; }

        public virtual ServiceMeasurement ServiceMeasurement { get; set; }

        public virtual ICollection<ServiceOptionParameter> ServiceOptionParameters { get; set; }

        /// <summary>
        /// Represents the service parameter navigation list
        /// </summary>
        public virtual ICollection<ServiceLevelParameter> ServiceLevelParamerers { get; set; }

        public virtual ICollection<ClientServiceLevelParameter> ClientServiceLevelParameters { get; set; }
    }
}
