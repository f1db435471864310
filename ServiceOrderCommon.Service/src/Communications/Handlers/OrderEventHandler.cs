/*
 * Reacts to order-level MediatR notifications by delegating each one to the order, status-history
 * or service-contract service. A tax recalculation leads to a payment status update for the order.
 * Completed asset additions and newly created additional services both record the affected items'
 * statuses in history in one bulk call. A grand total change adjusts the PO balance of the order's
 * service contract, but only when the order is invoice- or payment-completed and is linked to a
 * contract. The handler keeps no state besides the injected services.
 */
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using Sydabex.Core.Lib.Enums;

namespace ServiceOrderCommon.Service.Communications.Handlers
{
    internal sealed class OrderEventHandler : INotificationHandler<TaxRecalculatedEvent>, INotificationHandler<AddingAssetsToOrderCompetedEvent>, INotificationHandler<AdditionalServiceCreatedEvent>, INotificationHandler<GrandTotalChangedEvent>
    {
        private readonly IServiceOrderService _serviceOrderService;
        private readonly IServiceOrderItemStatusHistoryService _orderItemStatusHistoryService;
        private readonly IServiceContractService _serviceContractService;

        public OrderEventHandler(IServiceOrderService serviceOrderService, IServiceOrderItemStatusHistoryService orderItemStatusHistoryService, IServiceContractService serviceContractService)
        {
            _serviceOrderService = serviceOrderService;
            _orderItemStatusHistoryService = orderItemStatusHistoryService;
            _serviceContractService = serviceContractService;
        }

        public async Task Handle(TaxRecalculatedEvent notification, CancellationToken cancellationToken)
        {
            await _serviceOrderService.UpdatePaymentStatusAsync(notification.OrderId);
        }

        public async Task Handle(AddingAssetsToOrderCompetedEvent notification, CancellationToken cancellationToken)
        {
            await _orderItemStatusHistoryService.BulkAddServiceOrderItemStatusToHistoryAsync(notification.ServiceOrderItemIds);
        }

        public async Task Handle(AdditionalServiceCreatedEvent notification, CancellationToken cancellationToken)
        {
            await _orderItemStatusHistoryService.BulkAddServiceOrderItemStatusToHistoryAsync(notification.ServiceOrderItemIds);
        }

        public async Task Handle(GrandTotalChangedEvent notification, CancellationToken cancellationToken)
        {
            // Statuses other than InvoiceCompleted and PaymentCompleted fall through the switch
            // with no action, so total changes on orders in those other statuses leave the
            // contract balance unchanged.
            var orderStatus = await _serviceOrderService.GetOrderStatusAsync(notification.OrderId);
            switch (orderStatus)
            {
                case ServiceOrderStatus.InvoiceCompleted:
                case ServiceOrderStatus.PaymentCompleted:
                    var serviceContractId = await _serviceOrderService.GetServiceContractIdAsync(notification.OrderId);
                    // An order with no service contract has no PO balance to adjust, so the
                    // handler stops here.
                    if (!serviceContractId.HasValue)
                    {
                        return;
                    }

                    // Both the old and new totals are passed, and either may be null, which leaves
                    // the balance arithmetic to the contract service.
                    await _serviceContractService.UpdateContractPOBalanceAsync(serviceContractId.Value, notification.OldGrandTotal, notification.GrandTotal);
                    break;
            }
        }
    }
}
