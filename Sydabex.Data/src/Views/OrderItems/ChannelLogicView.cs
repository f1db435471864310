/*
 * Holds an order item's optional channel count and whether channel condition logic applies to it.
 */
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.OrderItems
{
    public sealed class ChannelLogicView : IQueryView
    {
        public int ServiceOrderItemId { get; set; }

        public int? ChannelCount { get; set; }

        public bool UseChannelConditionLogic { get; set; }
    }
}
