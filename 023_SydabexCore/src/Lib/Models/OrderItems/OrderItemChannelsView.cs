namespace Sydabex.Core.Lib.Models.OrderItems
{
    /// <summary>
    /// The "Channels" attribute of an order item's asset and of its product, as stored (text).
    /// </summary>
    public class OrderItemChannelsView
    {
        public int ServiceOrderItemId { get; set; }
        public string AssetChannelsCount { get; set; }
        public string ProductChannelsCount { get; set; }
    }
}
