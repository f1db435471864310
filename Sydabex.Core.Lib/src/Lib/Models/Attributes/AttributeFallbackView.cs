namespace Sydabex.Core.Lib.Models.Attributes
{
    /// <summary>
    /// One candidate attribute value of a proprietor (Id) from one source; the lowest Priority
    /// (1 = the proprietor's own value) wins per attribute.
    /// </summary>
    public class AttributeFallbackView
    {
        public int Priority { get; set; }

        public int Id { get; set; }

        public string AttributeName { get; set; }

        public string AttributeValue { get; set; }

        public int AttributeId { get; set; }

        public bool IsService { get; set; }
    }
}
