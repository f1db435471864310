namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Id of the link type that joins a channel to its asset, compared with AssetLinkId.
    /// </summary>
    public enum AssetLinkTypeEnum
    {
        PORT_INPUT = 1,
        PORT_OUTPUT = 2
    }
}
