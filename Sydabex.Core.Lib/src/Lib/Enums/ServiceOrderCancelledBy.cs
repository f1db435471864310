namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Party that cancelled an order.
    /// </summary>
    public enum ServiceOrderCancelledBy
    {
    }
}
