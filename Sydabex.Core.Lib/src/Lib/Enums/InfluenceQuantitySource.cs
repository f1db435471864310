namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Where the influence quantity of an uncertainty component comes from.
    /// </summary>
    public enum InfluenceQuantitySource
    {
    }
}
