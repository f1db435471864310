namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Source of an order item status attribute.
    /// </summary>
    public enum ServiceOrderItemStatusAttributeSource
    {
    }
}
