/*
 * Holds a per-category Value for a parameter, linked through two nullable keys,
 * ServiceLevelParameterId and ClientServiceLevelParameterId, neither required by the class;
 * CategoryId is required.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using Sydabex.Entities.Commons;

namespace Sydabex.Entities.Levels
{
    public class ServiceParameterOverride : BaseEntity
    {
        public int? ServiceLevelParameterId { get; set; }

        public int? ClientServiceLevelParameterId { get; set; }

        public int CategoryId { get; set; }

        public string Value { get; set; }

        public virtual ServiceLevelParameter ServiceLevelParameter { get; set; }

        public virtual ClientServiceLevelParameter ClientServiceLevelParameter { get; set; }

        public virtual Category Category { get; set; }
    }
}
