namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How a service option price is applied.
    /// </summary>
    public enum PriceType
    {
        UsingAdd = 0
    }
}
