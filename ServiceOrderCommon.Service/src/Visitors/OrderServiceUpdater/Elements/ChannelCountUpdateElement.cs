/*
 * Sets the order item's channel count by parsing the channel attribute's value; a missing
 * attribute passes a null value to the parser.
 */
using ServiceOrderCommon.Domain.Models.Orders;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;

namespace ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Elements {
    internal static class ChannelCountUpdateElement {
        public static void Accept(ServiceOrderItem serviceOrderItem, AssetAttributeView? channel) {
            serviceOrderItem.ChannelCount = (channel?.Value).ParseChannelCount();
        }
    }
}
