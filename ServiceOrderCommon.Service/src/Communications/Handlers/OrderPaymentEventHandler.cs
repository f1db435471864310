/*
 * Reacts when a client's payment status changes through an external update to anything other than
 * Past_Due. If the client no longer has past-due orders, it removes the client from the company's
 * configured past-due and delinquent areas. The company comes from the order context, and the
 * client company id is looked up from the client vendor id. Each area is handled on its own: its
 * name comes from a company setting, the look-back window in days comes from
 * Auto.DelinquentClientDays (default 7), and the area id comes from the area repository before the
 * client is unassigned.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MediatR;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Logging;
using ServiceOrderCommon.Service.Communications.Events.Order;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Services.Areas;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Services.Settings.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;

namespace ServiceOrderCommon.Service.Communications.Handlers
{
    public class OrderPaymentEventHandler : INotificationHandler<PaymentStatusUpdatedEvent>
    {
        private readonly IClientVendorService _clientVendorService;
        private readonly IClientAreaService _clientAreaService;
        private readonly ISettingService _settingService;
        private readonly IOrderContext _orderContext;
        private readonly IServiceOrderService _serviceOrderService;
        private readonly IOrderUnitOfWork _uow;
        private readonly ILogger _logger;

        public OrderPaymentEventHandler(IClientVendorService clientVendorService,
            IClientAreaService clientAreaService,
            ISettingService settingService,
            IOrderContext orderContext,
            IServiceOrderService serviceOrderService,
            IOrderUnitOfWork uow,
            ILogger logger)
        {
            _clientVendorService = clientVendorService;
            _clientAreaService = clientAreaService;
            _settingService = settingService;
            _orderContext = orderContext;
            _serviceOrderService = serviceOrderService;
            _uow = uow;
            _logger = logger;
        }

        /// <summary>
        /// Only external status updates away from Past_Due are handled; internal updates and
        /// updates to Past_Due return early.
        /// </summary>
        public async Task Handle(PaymentStatusUpdatedEvent notification, CancellationToken cancellationToken)
        {
            if (notification.Internal || notification.PaymentStatus == PaymentStatus.Past_Due)
            {
                return;
            }

            // The company is read from the current order context, not from the notification.
            var companyId = _orderContext.Company.Id;

            var clientId = await _clientVendorService.GetClientCompanyIdAsync(notification.ClientVendorId);

            // The past-due step runs before the delinquent step; they query past-due orders with
            // different bounds, so a client can leave one area and stay in the other.
            await TryUnassignFromPastDueAreaAsync(companyId, notification.ClientVendorId, clientId);
            await TryUnassignFromDelinquentAreaAsync(companyId, notification.ClientVendorId, clientId);
        }

        /// <summary>
        /// Unassigns the client from the past-due area unless the area setting is blank or a
        /// past-due order falls in the window from daysBack days ago up to now.
        /// </summary>
        private async Task TryUnassignFromPastDueAreaAsync(int companyId, int clientVendorId, int clientId)
        {
            var pastDueAreaSetting = await _settingService.GetSettingValueAsync("Auto.PastDueClientArea", companyId);
            // A blank area name means no past-due area is configured for this company, so there is
            // nothing to unassign.
            if (pastDueAreaSetting.IsNullOrWhiteSpace())
            {
                return;
            }

            // Reuses the delinquent days setting; a missing or non-numeric value falls back to 7.
            // With the setting "30", the window runs from 30 days before now up to now.
            var daysConfig = await _settingService.GetSettingValueAsync("Auto.DelinquentClientDays", companyId);
            if (!int.TryParse(daysConfig, out var daysBack))
            {
                daysBack = 7;
            }

            // Both bounds come from DateTime.UtcNow, so the window is measured in UTC.
            var isAnyPastDueOrder = await _serviceOrderService.IsAnyPastDueOrderExistsAsync(clientVendorId, DateTime.UtcNow.AddDays(-daysBack), DateTime.UtcNow);
            if (isAnyPastDueOrder)
            {
                return;
            }

            var areaId = await _uow.AreaRepository.GetAreaIdAsync(pastDueAreaSetting, companyId);
            // GetAreaIdAsync resolves the configured area name within the company; zero means no
            // match and is logged as an error.
            if (areaId == 0)
            {
                _logger.LogError("Unassign: AutoPastDueClientArea: Auto.PastDueClientArea not found.");
            }

            // UnassignClientsAsync takes an array of client ids, so the single client is wrapped
            // in a one-element array.
            await _clientAreaService.UnassignClientsAsync(areaId, new[] { clientId } );
        }

        /// <summary>
        /// Same flow as the past-due step, but driven by the Auto.DelinquentClientArea setting, and
        /// the past-due check is given only a start date.
        /// </summary>
        private async Task TryUnassignFromDelinquentAreaAsync(int companyId, int clientVendorId, int clientId)
        {
            var delinquentAreaSetting = await _settingService.GetSettingValueAsync("Auto.DelinquentClientArea", companyId);
            if (delinquentAreaSetting.IsNullOrWhiteSpace())
            {
                return;
            }
            var daysConfig = await _settingService.GetSettingValueAsync("Auto.DelinquentClientDays", companyId);
            if (!int.TryParse(daysConfig, out var daysBack))
            {
                daysBack = 7;
            }

            // Only the start bound is passed here; with daysBack 7, the check starts seven days
            // before now and has no end argument.
            var isAnyPastDueOrder = await _serviceOrderService.IsAnyPastDueOrderExistsAsync(clientVendorId, DateTime.UtcNow.AddDays(-daysBack));
            if (isAnyPastDueOrder)
            {
                return;
            }

            var areaId = await _uow.AreaRepository.GetAreaIdAsync(delinquentAreaSetting, companyId);
            if (areaId == 0)
            {
                _logger.LogError("Unassign: AutoDelinquentClientArea: Auto.DelinquentClientArea not found.");
            }

            await _clientAreaService.UnassignClientsAsync(areaId, new[] { clientId } );
        }
    }
}
