namespace Sydabex.Core.Lib.Models.Attributes.ToolAttributes
{
    /// <summary>
    /// The winning value of one named attribute for a tool.
    /// </summary>
    public class ToolAttributeView
    {
        public int ToolId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
