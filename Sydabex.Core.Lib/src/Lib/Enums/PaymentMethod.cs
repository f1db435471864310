namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Payment method of an order or contract.
    /// </summary>
    public enum PaymentMethod
    {
    }
}
