/*
 * Holds the service order fields shared by the fulfilment order views. The client, internal and
 * process views derive from it and add their own columns.
 */
using Sydabex.Core.Lib.Enums;
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Orders
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public abstract class FulfilmentOrderBaseView
    {
        public int ServiceOrderId { get; set; }

        public int ServiceOrderNumber { get; set; }

        public string ServiceOrderFullNumber { get; set; }

        /// <summary>
        /// Nullable, so an order row may carry no asset count at all.
        /// </summary>
        public int? Assets { get; set; }

        public ServiceOrderStatus OrderStatus { get; set; }
    }
}
