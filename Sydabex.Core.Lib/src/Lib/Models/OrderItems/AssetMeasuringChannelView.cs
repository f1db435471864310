namespace Sydabex.Core.Lib.Models.OrderItems
{
    /// <summary>
    /// One input or output channel of an order item's asset.
    /// </summary>
    public class AssetMeasuringChannelView
    {
        public int Id { get; set; }
        public string AssetLinkName { get; set; }
        public string UnitMeasure { get; set; }
    }
}
