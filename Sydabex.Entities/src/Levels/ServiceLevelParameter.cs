/*
 * Stores, as a string, the value a service level selects for one service parameter, together with
 * its overrides. ClientServiceLevelParameter adds a client key to this same shape.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ServiceLevelParameter : BaseEntity
    {
        public int ServiceParameterId { get; set; }

        public int ServiceLevelId { get; set; }

        public string SelectedValue { get; set; }

        public virtual ServiceParameter ServiceParameter { get; set; }

        public virtual ServiceLevel ServiceLevel { get; set; }

        public virtual System.Collections.Generic.ICollection<ServiceParameterOverride> ServiceParameterOverrides { get; set; }
    }
}
