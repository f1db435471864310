/*
 * Creates service orders and their asset items, then keeps the order's money fields, payment
 * status and weight in step with its items, parts and tasks. Order creation resolves the vendor
 * site, the asset owner and, for external vendors, a contract, then passes the new order to
 * UpdateServiceOrderAsync, as every change here does. Pricing runs in two stages: prices first,
 * then taxes, because the tax stage reads ServiceTotal, PartsTotalBeforeDiscount, RepairsTotal and
 * PartsDiscountTotal that the price stage stores. Both stages, once an order is done, repeat for
 * its parent order, so child changes roll up through the whole chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MediatR;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Sydabex.Core.Entities;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Exceptions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Models.Assets;
using ServiceOrderCommon.Domain.Models.Assets;
using ServiceOrderCommon.Domain.Models.Clients;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Communications.Events.Order;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Extensions.ServiceOrders;
using ServiceOrderCommon.Service.Services.Assets.Interfaces;
using ServiceOrderCommon.Service.Services.Clients.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceCapabilities.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Services.Settings.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using ServiceOrderCommon.Resources;
using Sydabex.Core.Lib.Extensions;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        /// <summary>
        /// Keeps the injected collaborators; most reads and writes below go through the _uow
        /// repositories, and events go out through _mediator.
        /// </summary>
        public ServiceOrderService(IOrderUnitOfWork uow,
            IOrderContext orderContext,
            ISettingService settingService,
            IServiceOrderItemService orderItemService,
            IServiceOrderNoteService orderNoteService,
            IClientVendorService clientVendorService,
            IAssetAggregateService assetCoreService,
            IServiceTypeService serviceTypeService,
            IMediator mediator,
            IMeasurementInitService measurementInitService,
            IMapper mapper)
        {
            _uow = uow;
            _orderContext = orderContext;
            _settingService = settingService;
            _orderItemService = orderItemService;
            _orderNoteService = orderNoteService;
            _clientVendorService = clientVendorService;
            _assetCoreService = assetCoreService;
            _serviceTypeService = serviceTypeService;
            _mediator = mediator;
            _measurementInitService = measurementInitService;
            _mapper = mapper;
        }

        /// <summary>
        /// Writes one Added note that lists the given items, but only for an order that has left
        /// Initial status; an empty id array or ids with no matching views for the current company
        /// produce no note.
        /// </summary>
        public async Task CreateAssetsAddedNoteAsync(int serviceOrderId, int[] serviceOrderItemIds)
        {
            if (serviceOrderItemIds.Empty())
            {
                return;
            }

            // Items added while the order is still Initial are not recorded as additions.
            var orderStatus = await GetOrderStatusInfoViewAsync(serviceOrderId);
            if (orderStatus.OrderStatus == ServiceOrderStatus.Initial)
            {
                return;
            }

            // The lookup is scoped to the current company, so ids from another company yield no
            // views and the method returns early.
            var addedViews = await _uow.ServiceOrderItemRepository.GetServiceOrderItemAddedViewsAsync(_orderContext.Company.Id, serviceOrderItemIds);
            if (addedViews.Any() == false)
            {
                return;
            }

            var noteMainText = addedViews.ComposeAddedMessageList();
            await _orderNoteService.CreateNoteEntryAsync(serviceOrderId, ServiceOrderNoteType.Added, noteMainText, null, null);
        }

        /// <summary>
        /// asProvider is true when the current company is not the client, so it is serving the
        /// order as vendor; vendorIsInternal is true when client and vendor are the same company,
        /// and then the account representative site is ignored.
        /// </summary>
        public async Task<ServiceOrder> CreateNewServiceOrderAsync(int employeeId,
            int clientVendorId,
            int currentCompanyId,
            int? clientSiteId,
            int? vendorSiteId,
            int? parentOrderId = null,
            bool vendorNotSelected = false)
        {
            var clientVendor = await _uow.ClientVendorRepository.FindAsync(clientVendorId);
            int clientCompanyId = clientVendor.ClientCompanyId;
            bool asProvider = clientCompanyId != currentCompanyId;
            bool vendorIsInternal = clientVendor.ClientCompanyId == clientVendor.VendorCompanyId;
            int? accountRepresentativeSiteId = vendorIsInternal ? null : clientVendor.AccountRepresentativeSiteId;

            // Without an explicit vendor site, a positive client site is mapped to its vendor
            // site; a null clientSiteId compares false against 0 and skips the lookup.
            if (!vendorSiteId.HasValue && clientSiteId > 0)
            {
                vendorSiteId = await _uow.ClientVendorSiteRepository.GetVendorSiteIdForClientAsync(clientSiteId.GetValueOrDefault(), clientVendor.VendorCompanyId);
            }

            // A missing site, or one that does not belong to the vendor company, is replaced by
            // the account representative site or else the vendor's first service center site,
            // which may still leave null.
            if (!(vendorSiteId.HasValue && await _uow.SiteRepository.IsVendorSitesValidAsync(new int[] { vendorSiteId.Value }, clientVendor.VendorCompanyId)))
            {
                vendorSiteId = accountRepresentativeSiteId ?? await _uow.SiteRepository.GetFirstServiceCenterSiteIdOrDefaultAsync(clientVendor.VendorCompanyId);
            }

            // The creating employee becomes asset owner only if the client setting is on, the
            // order has no parent and it is not being served as provider; with parentOrderId 5 the
            // owner is null whatever the setting says.
            int? assetOwnerEmployeeId = await _settingService.ApplyCurrentEmployeeAsAssetOwnerAsync(clientCompanyId) && !parentOrderId.HasValue && !asProvider
                ? (int?)employeeId
                : null;

            var serviceOrder = ServiceOrder.Create(employeeId, _orderContext.ClientLocalTime, clientSiteId, vendorSiteId, parentOrderId, clientVendor, assetOwnerEmployeeId);
            // An internal vendor that was not explicitly chosen turns the Internal flag back off
            // after ServiceOrder.Create.
            if (vendorIsInternal & vendorNotSelected)
            {
                serviceOrder.Internal = false;
            }

            serviceOrder.CurrencyId = clientVendor.CurrencyId;
            // External vendors always get a contract: the first active one, or a default contract
            // created and saved on the spot.
            if (!vendorIsInternal)
            {
                var contract = await GetVendorContractOrDefaultAsync(clientVendor.Id);
                serviceOrder.UpdateContractInfo(contract);
            }

            // The order is registered with the repository before the shared update call.
            _uow.ServiceOrderRepository.Add(serviceOrder);
            await UpdateServiceOrderAsync(serviceOrder);

            return serviceOrder;
        }

        /// <summary>
        /// A null site is a no-op, and a site belonging to any company other than vendorCompanyId
        /// is ignored without error.
        /// </summary>
        public async Task UpdateVendorSiteAsync(int serviceOrderId, int vendorCompanyId, int? vendorSiteId)
        {
            if (!vendorSiteId.HasValue)
            {
                return;
            }

            if (await _uow.SiteRepository.GetCompanyIdAsync(vendorSiteId.Value) == vendorCompanyId)
            {
                var order = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
                order.VendorSiteId = vendorSiteId.Value;
                await UpdateServiceOrderAsync(order);
            }
        }

        /// <summary>
        /// Builds an asset service record and an order item that points to it, adding both to the
        /// unit of work without saving; callers supply itemNumber and must keep it unique within
        /// the order.
        /// </summary>
        private ServiceOrderItem AddAssetToServiceOrder(ServiceOrderProcessView serviceOrderInfo,
            AssetItemView asset,
            AssetDueServiceView assetDueServiceView,
            int itemNumber,
            int? servicePricingId = null)
        {
            // A child order takes the parent's full number as its custom number, and its
            // certificate number is built from the parent number too, so certificates of child
            // items follow the parent's numbering; e.g. a parent number 120 with item 3 gives the
            // same certificate number as item 3 on order 120.
            AssetServiceRecord assetServiceRecord = new()
            {
                AssetId = asset.AssetId,
                AssetTag = asset.AssetTag,
                AssetUser = asset.AssetUser,
                AssetName = asset.AssetName,
                AssetDescription = asset.AssetDescription,
                CustomOrderNumber = serviceOrderInfo.ParentServiceOrderNumber.HasValue
                    ? ServiceOrderUtil.ServiceOrderFullNumber(serviceOrderInfo.VendorCompanyId, serviceOrderInfo.ParentServiceOrderNumber.Value)
                    : serviceOrderInfo.CustomOrderNumber,
                ServiceOrderNumber = serviceOrderInfo.ServiceOrderNumber,
                OrderItemNumber = itemNumber,
                CertificateNumber = AssetServiceRecordUtil.CertificateNumber(
                    serviceOrderInfo.VendorCompanyId,
                    serviceOrderInfo.ParentServiceOrderNumber ?? serviceOrderInfo.ServiceOrderNumber,
                    itemNumber),
                ResultStatus = serviceOrderInfo.OrderStatus.IsOrderSubmitted() ? AssetServiceResultStatus.Serviced : AssetServiceResultStatus.NotServiced,
                AsFoundResult = AssetServiceResultStatus.NotServiced,
                AsLeftResult = AssetServiceResultStatus.NotServiced,
                SerialNumber = asset.SerialNumber,
                ServiceScheduleSegmentId = assetDueServiceView?.ScheduleSegmentId,
                ServiceDate = _orderContext.ClientLocalTime.Date,
                DueDate = GetAssetItemDueDate(assetDueServiceView, _orderContext.ClientLocalTime.Date),
                SegmentName = assetDueServiceView?.SegmentName,
                ScheduleName = assetDueServiceView?.ScheduleName,
                ProviderCompany = serviceOrderInfo.VendorCompanyName,
                ProviderPhone = serviceOrderInfo.ProviderPhone
            };

            // The item below refers to this record object, not to an id, so the record does not
            // need an id before both are saved together.
            _uow.AssetServiceRecordRepository.Add(assetServiceRecord);

            ServiceOrderItem orderItem = new()
            {
                ServiceOrderId = serviceOrderInfo.ServiceOrderId,
                OrderItemNumber = itemNumber,
                AssetServiceRecord = assetServiceRecord,
                ResultStatus = ServiceResultStatus.NotServiced,
                WorkStatus = WorkStatus.NotStarted,
                PartsTotal = 0,
                PartsTotalBeforeDiscount = 0,
                RepairsTotal = 0,
                UpdatedBy = _orderContext.Employee.AliasFullName,
                UpdatedById = _orderContext.Employee.Id,
                CreatedOn = _orderContext.ClientLocalTime,
                CreatedById = _orderContext.Employee.Id,
                ServicePricingId = servicePricingId,
                VendorTag = asset.VendorTag
            };
            _uow.ServiceOrderItemRepository.Add(orderItem);

            return orderItem;
        }

        /// <summary>
        /// Returns the first active contract of the client vendor, or creates a default one at the
        /// vendor's first service center site; a vendor with no service center site causes a
        /// BusinessException.
        /// </summary>
        private async Task<ServiceContract> GetVendorContractOrDefaultAsync(int clientVendorId)
        {
            var contract = await _uow.ServiceContractRepository.GetFirstActiveServiceContractAsync(clientVendorId);
            if (contract != null)
            {
                return contract;
            }

            var vendorCompanyId = await _uow.ClientVendorRepository.GetVendorCompanyIdAsync(clientVendorId);
            var vendorSiteId = await _uow.SiteRepository.GetFirstServiceCenterSiteIdOrDefaultAsync(vendorCompanyId);
            if (vendorSiteId.HasValue == false)
            {
                throw new BusinessException(Message.CompanyManager_ServiceOrder_ServiceSiteIsNoConfigured);
            }

            contract = ServiceContract.CreateDefault(clientVendorId, vendorSiteId.Value);
            _uow.ServiceContractRepository.Add(contract);
            // The default contract is committed here, before the new order that takes its info is
            // added to the repository.
            await _uow.CompleteAsync(false);

            return contract;
        }

        /// <summary>
        /// Picks the item's due date by the schedule's rule; with no due view there is no schedule
        /// and the date is null.
        /// </summary>
        private static DateTime? GetAssetItemDueDate(AssetDueServiceView dueView, DateTime? createdDate)
        {
            if (dueView == null)
            {
                return null;
            }

            switch (dueView.OriginalDueDateBasedOn)
            {
                case OriginalDueDateBasedOn.OriginalDueDate:
                    // The due date is the asset's scheduled next service date moved by the
                    // schedule's grace period and the days after due.
                    return ScheduleUtil.ShiftDueDateInSchedule(dueView.NextServiceDate, dueView.PastDueGracePeriod, dueView.DaysAfterDue);

                // Uses the order's creation day with the time removed; a null createdDate gives
                // null.
                case OriginalDueDateBasedOn.TimeOfCreation:
                    return createdDate?.Date;

                // BlankDate and any other value fall back to the asset's unshifted next service
                // date.
                case OriginalDueDateBasedOn.BlankDate:
                default:
                    return dueView.NextServiceDate;
            }
        }

        /// <summary>
        /// The order matters: prices are recomputed, up through every parent, before any tax is
        /// computed, so each tax step reads freshly stored totals.
        /// </summary>
        public async Task RecalculateOrderPricesAndTaxesAsync(int serviceOrderId)
        {
            await RecalculateOrderPricesAsync(serviceOrderId);
            await RecalculateOrderTaxesAsync(serviceOrderId);
        }

        /// <summary>
        /// Sums item-level values from the item repositories and order-level parts from the part
        /// views, stores the combined totals, then repeats for the parent; an unknown order id
        /// returns silently.
        /// </summary>
        private async Task RecalculateOrderPricesAsync(int serviceOrderId)
        {
            //Get all totals
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }

            decimal? serviceTotal = await CalculateTotalServiceChargeAsync(serviceOrderId);
            decimal? itemRepairsTotal = await CalculateTotalRepairsChargeAsync(serviceOrderId);
            decimal? itemsPartsTotal = await CalculateTotalPartsChargeAsync(serviceOrderId);
            decimal? itemsPartsTotalBeforeDiscount = await CalculateTotalPartsBeforeDiscountChargeAsync(serviceOrderId);
            // The item-level parts discount is derived from the item parts total and its
            // before-discount total.
            decimal itemsPartsDiscountTotal = PriceUtil.OrderItemServicePart.CalculateTotalDiscount(itemsPartsTotal, itemsPartsTotalBeforeDiscount);

            // Order-level part views feed the parts totals, the before-discount totals and also
            // the repairs total on the next lines.
            var partsViews = await _uow.ServiceOrderItemPartRepository.GetServiceOrderPartViewsByOrderAsync(serviceOrderId);
            decimal orderPartsTotal = PriceUtil.OrderItemServicePart.CalculateTotal(partsViews);
            decimal orderPartsTotalBeforeDiscount = PriceUtil.OrderItemServicePart.CalculateTotalBeforeDiscount(partsViews);
            decimal orderRepairsTotal = PriceUtil.OrderItemServiceRepair.CalculateTotal(partsViews);
            decimal orderPartsDiscountTotal = PriceUtil.OrderItemServicePart.CalculateTotalDiscount(orderPartsTotal, orderPartsTotalBeforeDiscount);

            // The task total is added to the item service total; both are nullable decimals, so if
            // either is null the stored ServiceTotal is null, e.g. 50 + null gives null.
            decimal? orderTasksTotal = await CalculateTotalTasksAsync(serviceOrderId);

            //Assin properties
            serviceOrder.ServiceTotal = serviceTotal + orderTasksTotal;
            serviceOrder.PartsTotal = itemsPartsTotal.ComposeTotalParts(orderPartsTotal);
            serviceOrder.PartsTotalBeforeDiscount = itemsPartsTotalBeforeDiscount.ComposeTotalPartsBeforeDiscount(orderPartsTotalBeforeDiscount);
            serviceOrder.IndividualPartsDiscount = itemsPartsDiscountTotal.ComposeIndividualPartsDiscount(orderPartsDiscountTotal);
            // IndividualPartsDiscount must be assigned first, because this line combines it with
            // AdditionalPartsDiscount, which is read from the order and not recomputed here.
            serviceOrder.PartsDiscountTotal = serviceOrder.IndividualPartsDiscount.ComposeTotalPartsDiscount(serviceOrder.AdditionalPartsDiscount);
            serviceOrder.RepairsTotal = itemRepairsTotal.ComposeTotalRepairs(orderRepairsTotal);

            //Update
            await UpdateServiceOrderAsync(serviceOrder);

            //Update parent prices if child order are updated
            if (serviceOrder.ParentOrderId.HasValue)
            {
                // Walks up the chain one parent at a time, reloading and re-summing each level
                // until an order with no ParentOrderId is reached.
                await RecalculateOrderPricesAsync(serviceOrder.ParentOrderId.Value);
            }
        }

        /// <summary>
        /// Computes tax and grand total from the totals already stored on the order, updates the
        /// remaining balance, publishes events, then repeats for the parent; an unknown order id
        /// returns silently.
        /// </summary>
        public async Task RecalculateOrderTaxesAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }

            // A null VendorId is looked up as id 0.
            int vendorCompanyId = await _uow.ClientVendorRepository.GetVendorCompanyIdAsync(serviceOrder.VendorId.GetValueOrDefault());

            decimal? taxAmount = await CalculateTotalTaxAmountAsync(serviceOrderId,
                vendorCompanyId,
                serviceOrder.ServiceTotal,
                serviceOrder.ServiceDiscount,
                serviceOrder.IsTaxExempt,
                serviceOrder.TaxOnPreDiscountPrice,
                serviceOrder.EffectiveTaxRate);

            // The grand total is built from the pre-discount parts total together with the
            // separate discount fields, all of which were set by the price stage.
            decimal? grandTotal = PriceUtil.Order.CalculateGrandTotal(taxAmount,
                serviceOrder.ShippingFee,
                serviceOrder.PartsTotalBeforeDiscount,
                serviceOrder.RepairsTotal,
                serviceOrder.ServiceTotal,
                serviceOrder.LateFee,
                serviceOrder.ServiceDiscount,
                serviceOrder.PartsDiscountTotal,
                serviceOrder.PrepaidCredit,
                serviceOrder.TradeInCredit,
                serviceOrder.TravelCharge);

            // The old grand total is kept before overwriting so the change event carries both
            // values.
            decimal? oldGrandTotal = serviceOrder.GrandTotal;
            serviceOrder.GrandTotal = grandTotal;
            serviceOrder.TaxAmount = taxAmount;
            serviceOrder.RemainingBalance = PriceUtil.Order.RemainingBalance(grandTotal, serviceOrder.PaidAmount);

            await UpdateServiceOrderAsync(serviceOrder);
            // Events are published after the update call, and each parent level in the recursion
            // publishes its own pair.
            await _mediator.Publish(new TaxRecalculatedEvent(serviceOrderId));
            await _mediator.Publish(new GrandTotalChangedEvent(serviceOrderId, oldGrandTotal, grandTotal));

            //Update parent tax if child order are updated
            if (serviceOrder.ParentOrderId.HasValue)
            {
                await RecalculateOrderTaxesAsync(serviceOrder.ParentOrderId.Value);
            }
        }

        /// <summary>
        /// The tax base is parts (item and order level, both pre- or post-discount by the same
        /// flag) with delivery handled by CalculateTotalWithoutDelivery, plus service minus service
        /// discount when service is taxable.
        /// </summary>
        private async Task<decimal?> CalculateTotalTaxAmountAsync(int serviceOrderId,
            int vendorCompanyId,
            decimal? serviceTotal,
            decimal? serviceDiscount,
            bool isTaxExempt,
            bool isTaxOnPreDiscountPrice,
            decimal? effectiveTaxRate)
        {
            // Both the item-level and the order-level parts use the same flag, so the base never
            // mixes discounted and undiscounted parts prices.
            decimal? totalParts = isTaxOnPreDiscountPrice
                ? await CalculateTotalPartsBeforeDiscountChargeAsync(serviceOrderId)
                : await CalculateTotalPartsChargeAsync(serviceOrderId);

            var orderPartViews = await _uow.ServiceOrderItemPartRepository.GetServiceOrderPartViewsByOrderAsync(serviceOrderId);

            //This is used to determine if service must be taken in account total calculation
            //In some country, like Mexico, some contracts no have tax over service, so in this case the total to calculate tax
            //Need to consider onlt the parts
            bool isServiceTaxable = await _settingService.IsServiceTaxableAsync(vendorCompanyId);

            // If the item-level total is null, the nullable addition leaves totalParts null.
            if (isTaxOnPreDiscountPrice)
            {
                totalParts += PriceUtil.OrderItemServicePart.CalculateTotalBeforeDiscount(orderPartViews);
            }
            else
            {
                totalParts += PriceUtil.OrderItemServicePart.CalculateTotal(orderPartViews);
            }

            decimal deliveryTotal = await GetPartsDeliveryChargeAsync(serviceOrderId);

            decimal? totals = PriceUtil.OrderItemServicePart.CalculateTotalWithoutDelivery(isServiceTaxable,
                    totalParts,
                    deliveryTotal);

            // Service counts only when it is taxable and both sums exist; a null discount counts
            // as zero, e.g. totals 200, service 100 and discount 10 give 290.
            if (isServiceTaxable && serviceTotal.HasValue && totals.HasValue)
            {
                if (serviceDiscount.HasValue == false)
                {
                    serviceDiscount = (decimal)0;
                }

                totals += serviceTotal.Value;
                totals -= serviceDiscount.Value;
            }

            // Exemption and the effective rate are applied to the base inside CalculateTax.
            return PriceUtil.Order.CalculateTax(isTaxExempt, totals, effectiveTaxRate);
        }

        /// <summary>
        /// Sums delivery charges over the item-level and order-level delivery views; Union drops
        /// elements the default equality comparer treats as equal.
        /// </summary>
        public async Task<decimal> GetPartsDeliveryChargeAsync(int serviceOrderId)
        {
            var itemViews = await _uow.ServiceOrderItemPartRepository.GetItemPartDeliveryViewsAsync(serviceOrderId);
            var orderViews = await _uow.ServiceOrderItemPartRepository.GetOrderPartDeliveryViewsAsync(serviceOrderId);
            return PriceUtil.OrderServicePart.CalculateTotalDelivery(itemViews.Union(orderViews));
        }

        /// <summary>
        /// PaymentUtil updates the status through the ref argument from the internal flag, grand
        /// total, paid amount and invoice date, and the result is stored and published; a missing
        /// VendorId is sent as 0.
        /// </summary>
        public async Task UpdatePaymentStatusAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }

            var paymentStatus = serviceOrder.PaymentStatus;
            PaymentUtil.UpdatePaymentStatus(serviceOrder.Internal,
                serviceOrder.GrandTotal,
                serviceOrder.PaidAmount,
                serviceOrder.InvoicedOn,
                ref paymentStatus);

            serviceOrder.PaymentStatus = paymentStatus;
            await UpdateServiceOrderAsync(serviceOrder);
            await _mediator.Publish(new PaymentStatusUpdatedEvent(serviceOrder.VendorId.GetValueOrDefault(), serviceOrder.Internal, paymentStatus));
        }

        /// <summary>
        /// Sums the service charges of the order's items.
        /// </summary>
        private async Task<decimal?> CalculateTotalServiceChargeAsync(int serviceOrderId)
        {
            var serviceTotalChargesOfOrderItems = await _uow.ServiceOrderItemRepository.GetServiceTotalChargesByOrderAsync(serviceOrderId);
            decimal? serviceTotalCharge = PriceUtil.OrderServiceTask.CalculateTotal(serviceTotalChargesOfOrderItems);
            return serviceTotalCharge;
        }

        /// <summary>
        /// Sums the repairs totals of the order's items; order-level repairs come from part views
        /// in RecalculateOrderPricesAsync.
        /// </summary>
        private async Task<decimal?> CalculateTotalRepairsChargeAsync(int serviceOrderId)
        {
            var partTotalsOfOrderItems = await _uow.ServiceOrderItemRepository.GetRepairsTotalsByOrderAsync(serviceOrderId);
            decimal? repairTotalCharge = PriceUtil.OrderServiceRepair.CalculateTotal(partTotalsOfOrderItems);
            return repairTotalCharge;
        }

        /// <summary>
        /// Sums the prices of the order's task views, which are added to the service total.
        /// </summary>
        private async Task<decimal?> CalculateTotalTasksAsync(int serviceOrderId)
        {
            var taskTotals = await _uow.ServiceOrderTaskRepository.GetOrderTaskPriceViewsAsync(serviceOrderId);
            return PriceUtil.OrderTask.CalculateTotal(taskTotals);
        }

        /// <summary>
        /// Item-level parts totals after discount, used for the stored parts total and the
        /// post-discount tax base.
        /// </summary>
        private async Task<decimal?> CalculateTotalPartsChargeAsync(int serviceOrderId)
        {
            IEnumerable<decimal?> partTotalsOfOrderItems = await _uow.ServiceOrderItemRepository.GetPartsTotalsByOrderAsync(serviceOrderId);
            return PriceUtil.OrderServicePart.CalculateTotal(partTotalsOfOrderItems);
        }

        /// <summary>
        /// Item-level parts totals before discount, used for the stored before-discount total and
        /// the pre-discount tax base.
        /// </summary>
        private async Task<decimal?> CalculateTotalPartsBeforeDiscountChargeAsync(int serviceOrderId)
        {
            IEnumerable<decimal?> partTotalsBeforeDiscountOfOrderItems = await _uow.ServiceOrderItemRepository.GetPartsTotalsBeforeDiscountByOrderAsync(serviceOrderId);
            return PriceUtil.OrderServicePart.CalculateTotalBeforeDiscount(partTotalsBeforeDiscountOfOrderItems);
        }

        /// <summary>
        /// Replaces the order weight with the items' summary weight; an unknown order id returns
        /// silently.
        /// </summary>
        public async Task RecalculateOrderWeightAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }

            serviceOrder.Weight = await _uow.ServiceOrderItemRepository.GetServiceOrderItemsSummaryWeightAsync(serviceOrderId);
            await UpdateServiceOrderAsync(serviceOrder);
        }
    }
}
