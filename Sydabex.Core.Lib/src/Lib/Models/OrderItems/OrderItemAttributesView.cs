namespace Sydabex.Core.Lib.Models.OrderItems
{
    /// <summary>
    /// One priced attribute of an order item's asset: the asset's own configured value, or the asset type default.
    /// </summary>
    public class OrderItemAttributesView
    {
        public int ServiceOrderItemId { get; set; }
        public string AttributeName { get; set; }
        public int? AttributeId { get; set; }
        public string AttributeValue { get; set; }
    }
}
