namespace Sydabex.Core.Lib.Enums
{
    /// <summary>
    /// Task code of an order item task; each member's name keys the resources
    /// Sydabex_OrderLightTaskCode_{name} and Sydabex_OrderLightTaskName_{name}.
    /// </summary>
    public enum ServiceOrderItemTaskCode
    {
    }
}
