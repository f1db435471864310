/*
 * Holds a string Value for one CategoryId; ServiceLevelParameterId and
 * ClientServiceLevelParameterId are both nullable, and nothing here requires either to be set.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Entities;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    public class ServiceParameterOverride : BaseEntity
    {
        public int? ServiceLevelParameterId { get; set; }

        public int? ClientServiceLevelParameterId { get; set; }

        public int CategoryId { get; set; }

        public string Value { get; set; }
    }
}
