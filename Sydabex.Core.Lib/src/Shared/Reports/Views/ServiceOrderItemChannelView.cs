namespace Sydabex.Core.Shared.Reports.Views
{
    /// <summary>
    /// Channel settings of a service order item that decide its report template: the channel
    /// count (null when no point sets one) and whether per-channel condition logic applies.
    /// </summary>
    public class ServiceOrderItemChannelView
    {
        public int ServiceOrderItemId { get; set; }

        public int ClientVendorId { get; set; }

        public int? ChannelsCount { get; set; }

        public bool UseChannelConditionLogic { get; set; }
    }
}
