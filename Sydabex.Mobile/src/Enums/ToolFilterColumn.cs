namespace Sydabex.Mobile.Enums
{
    /// <summary>
    /// Column the tools list is sorted by.
    /// </summary>
    public enum ToolFilterColumn
    {
        ToolName,
        Manufacturer,
        Site,
        AssetTag,
        Compliance
    }
}
