/*
 * Inputs for updating order items' service levels. The abstract base holds the shared fields, and
 * the sealed descriptor adds a delegate that turns each AsrItemView into a
 * ServiceSegmentUpdateView. The using aliases name the storage views ServiceOrderReadStatus and
 * SegmentServiceView.
 */
using System;
using System.Collections.Generic;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderReadStatus = ServiceOrderCommon.Storage.Repositories.Orders.Views.Order.ServiceOrderStatusView;
using SegmentServiceView = ServiceOrderCommon.Storage.Repositories.Schedules.Views.SegmentServiceView;

namespace ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors.OrderItem
{
    public abstract class ServiceUpdateModel
    {
        public int[] ServiceLevelIds { get; set; }
        public int[] ServiceOrderItemIds { get; set; }
        public ServiceOrderReadStatus ServiceOrderInfo { get; set; }
        public int? ServicePricingId { get; set; }
        public IReadOnlyCollection<SegmentServiceView> SegmentServices { get; set; }
    }

    public sealed class OrderItemsUpdateDescriptor : ServiceUpdateModel
    {
        /// <summary>
        /// Supplied by the caller and not invoked here, so whatever consumes the descriptor decides
        /// when and how often it runs.
        /// </summary>
        public Func<AsrItemView, ServiceSegmentUpdateView> SegmentUpdateModelCreator { get; set; }
    }
}
