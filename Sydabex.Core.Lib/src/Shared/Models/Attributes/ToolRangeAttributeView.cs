/*
 * Holds one named attribute value of a tool range, together with the attribute's id.
 */
namespace Sydabex.Core.Shared.Models.Attributes
{
    public class ToolRangeAttributeView
    {
        public int ToolRangeId { get; set; }
        public int AttributeId { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
