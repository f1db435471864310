/*
 * Entity storing one attribute value for a Tool, keyed by ToolId and AttributeId, with the value
 * kept as a string.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Assets
{
    public class ToolAttribute : BaseEntity
    {
        public int ToolId { get; set; }
        public int AttributeId { get; set; }
        public string Value { get; set; }

        public virtual Tool Tool { get; set; }
    }
}
