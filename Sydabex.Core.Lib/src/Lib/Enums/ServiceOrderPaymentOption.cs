namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Payment option of an order.
    /// </summary>
    public enum ServiceOrderPaymentOption
    {
    }
}
