namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Currency, by the id of its Currency row.
    /// </summary>
    public enum CurrencyType
    {
        USD = 1,
        EUR = 2,
        GBP = 3,
        CAD = 4,
        MXN = 5,
        AUD = 6,
        NZD = 7
    }
}
