namespace Sydabex.Core.Lib.Models.Uncertainty
{
    /// <summary>
    /// One attribute value of a single proprietor (asset, tool or tool range), after the fallback
    /// rows were reduced to the winning value per name.
    /// </summary>
    public class AttributeView
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
