namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an influence quantity acts on an uncertainty.
    /// </summary>
    public enum InfluenceType
    {
    }
}
