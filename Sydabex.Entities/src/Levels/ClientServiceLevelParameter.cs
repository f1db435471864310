/*
 * Stores one client's selected value for a service parameter within a service level. It has the
 * same shape as ServiceLevelParameter plus a required ClientId and its Client reference.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Levels
{
    public class ClientServiceLevelParameter : BaseEntity
    {
        public int ServiceParameterId { get; set; }

        public int ServiceLevelId { get; set; }

        public int ClientId { get; set; }

        /// <summary>
        /// Held as free text, and the entity applies no type or range check to it.
        /// </summary>
        public string SelectedValue { get; set; }

        public virtual ServiceParameter ServiceParameter { get; set; }

        public virtual ServiceLevel ServiceLevel { get; set; }

        public virtual Companies.ClientVendor Client { get; set; }

        public virtual System.Collections.Generic.ICollection<ServiceParameterOverride> ServiceParameterOverrides { get; set; }
    }
}
