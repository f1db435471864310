/*
 * Wraps a list of service order ids; the list is null until assigned.
 */
using System.Collections.Generic;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class PostReadyOrderModel
    {
        public List<int> ServiceOrderIds { get; set; }
    }
}
