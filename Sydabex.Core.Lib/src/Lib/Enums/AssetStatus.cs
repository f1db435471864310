namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// State of an asset.
    /// </summary>
    public enum AssetStatus
    {
    }
}
