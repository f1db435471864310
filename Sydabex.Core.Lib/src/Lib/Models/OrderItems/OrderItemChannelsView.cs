using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace Sydabex.Core.Lib.Models.OrderItems
{
    /// <summary>
    /// The "Channels" attribute of an order item's asset and of its product, as stored (text).
    /// The unmapped members are not stored and stay unset when the view is read.
    /// </summary>
    public class OrderItemChannelsView
    {
        public int ServiceOrderItemId { get; set; }
        public string AssetChannelsCount { get; set; }
        public string ProductChannelsCount { get; set; }
        [NotMapped]
        public bool HasReadback { get; set; }
        [NotMapped]
        public bool HasCabinetPurge { get; set; }
        [NotMapped]
        public bool IsProtocol { get; set; }
        [NotMapped]
        public List<string> DefaultEngineeringUnits { get; set; }
        [NotMapped]
        public List<AssetMeasuringChannelView> InputChannels { get; set; }
        [NotMapped]
        public List<AssetMeasuringChannelView> OutputChannels { get; set; }
    }
}
