namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// How an order is shipped.
    /// </summary>
    public enum OrderShippingOption
    {
        None = 0,
        InPerson = 1,
        LocalPickup = 2,
        ThirdParty = 3
    }
}
