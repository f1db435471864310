/*
 * Pairs an order's status with an internal flag and a provider flag.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Orders
{
    public sealed class OrderStatusInfoView
    {
        public ServiceOrderStatus OrderStatus { get; set; }

        public bool IsInternal { get; set; }

        public bool AsProvider { get; set; }
    }
}
