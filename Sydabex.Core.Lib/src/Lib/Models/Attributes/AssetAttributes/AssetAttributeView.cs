namespace Sydabex.Core.Lib.Models.Attributes.AssetAttributes
{
    /// <summary>
    /// The winning value of one named attribute for an asset: its own value, else its product's.
    /// </summary>
    public class AssetAttributeView
    {
        public int AssetId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
