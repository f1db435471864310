/*
 * Creates, copies and updates service orders for the company, employee and local time held in
 * _sydabexContext, and passes read queries straight through to the repositories. New and copied
 * orders each take a number from the offline order number service, start as not submitted with no
 * billable service, and are saved through _orderUow. A copy then goes through ScheduleOrderAsync,
 * which stamps the update fields, copies assignments and measurement data from the source order
 * when flags ask for it, and builds forms and Pending status history for the items the repository
 * reports as new. Most update methods end in UpdateServiceOrderAsync, which stamps the
 * last-updated fields and saves everything pending in _uow. Signature writes update the order and,
 * when the current company is the order's client or vendor, the current employee's profile;
 * signature reads fall back to that profile.
 */
using Sydabex.Core.Events;
using Sydabex.Core.Exceptions;
using Sydabex.Core.Extensions;
using Sydabex.Core.Interfaces;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Data.Views.Employees;
using Sydabex.Data.Views.Measurements;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Data.Views.Orders.OrderParts;
using Sydabex.Data.Views.QueryViews;
using Sydabex.Data.Views.QueryViews.Orders;
using Sydabex.Entities.Companies;
using Sydabex.Entities.Measurements;
using Sydabex.Entities.Orders;
using Sydabex.Localization.Properties;
using Sydabex.Services.Events.Orders;
using Sydabex.Services.Services.Companies.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Visitors.CopyFulfilmentVisitor;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ServiceOrderCommon.Service.Extensions;
using MeasurementCommon.Service.Services.Measurements.Interfaces;
using Microsoft.EntityFrameworkCore;


namespace Sydabex.Services.Services.Orders
{
    /// <summary>
    /// Keeps no state of its own beyond the injected services. Company, employee and time are read
    /// from _sydabexContext on each call, so results depend on the calling request.
    /// </summary>
    internal sealed class OrdersService : IOrdersService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IOfflineOrderNumberService _offlineOrderNumberService;
        private readonly IServiceOrderItemService _commonOrderItemService;
        private readonly IServiceOrderService _commonOrderService;
        private readonly ISydabexContext _sydabexContext;
        /// <summary>
        /// General unit of work. Its CompleteAsync saves everything tracked through its
        /// repositories, including changes made earlier by other methods of this class.
        /// </summary>
        private readonly IUnitOfWork _uow;
        /// <summary>
        /// Separate unit of work used only by order creation and copying, always called with false.
        /// </summary>
        private readonly IOrderUnitOfWork _orderUow;
        private readonly IEmployeeService _employeeService;
        private readonly ISiteService _siteService;
        private readonly IServiceOrderAssignmentService _serviceOrderAssignmentService;
        private readonly IMeasurementInitService _measurementInitService;
        private readonly IOrderItemService _orderItemService;
        private readonly IServiceOrderItemStatusHistoryService _serviceOrderItemStatusHistoryService;

        public OrdersService(
            IEventPublisher eventPublisher,
            IOfflineOrderNumberService offlineOrderNumberService,
            IMeasurementInitService measurementInitService,
            ISydabexContext sydabexContext,
            IServiceOrderItemService commonOrderItemService,
            IEmployeeService employeeService,
            IServiceOrderAssignmentService serviceOrderAssignmentService,
            IServiceOrderService commonOrderService,
            IServiceOrderItemStatusHistoryService serviceOrderItemStatusHistoryService,
            IOrderItemService orderItemService,
            ISiteService siteService,
            IOrderUnitOfWork orderUow,
            IUnitOfWork uow)
        {
            _eventPublisher = eventPublisher;
            _offlineOrderNumberService = offlineOrderNumberService;
            _serviceOrderAssignmentService = serviceOrderAssignmentService;
            _commonOrderService = commonOrderService;
            _sydabexContext = sydabexContext;
            _measurementInitService = measurementInitService;
            _uow = uow;
            _commonOrderItemService = commonOrderItemService;
            _employeeService = employeeService;
            _orderItemService = orderItemService;
            _siteService = siteService;
            _serviceOrderItemStatusHistoryService = serviceOrderItemStatusHistoryService;
            _orderUow = orderUow;
        }

        /// <summary>
        /// Checks that a number is available before anything is created, so running out throws
        /// BusinessException and leaves no half-built order. The number itself is drawn later,
        /// after the order row exists.
        /// </summary>
        public async Task<int> CreateNewWorkOrderAsync(
            int clientCompanyId)
        {
            var currentCompanyId = _sydabexContext.CompanyId;
            if (!await _offlineOrderNumberService.IsAvailableOrderNumberAsync(
                currentCompanyId))
            {
                throw new BusinessException(
                    Sydabex.Localization.Properties.Resources.Sydabex_ServiceOrderCreate_RunOutOfNumbersError);
            }
            var employeeId = _sydabexContext.EmployeeId;
            int? clientSiteId = null;
            // An order for the employee's own company is not created as provider, so the site
            // lookup below runs and the employee becomes the owner.
            var asProvider = clientCompanyId != currentCompanyId;
            // For the employee's own company, the client site is the first site returned for the
            // employee. If there is none, clientSiteId stays null and the order is created without
            // a client site.
            if (!asProvider)
            {
                var site = _siteService.GetEmployeeSites(employeeId)
                    .FirstOrDefault();
                if (site != null)
                {
                    clientSiteId = site.Id;
                }
            }
            // Loads the client-vendor link between the two companies; its Id ties the new order to
            // that pair.
            var clientVendor = await _uow.ClientVendorRepository
                .GetClientVendorAsync(currentCompanyId, clientCompanyId);
            var isInternal = clientVendor.ClientCompanyId ==
                             clientVendor.VendorCompanyId;
            // The vendor site is always left empty at creation.
            var newOrder = await _commonOrderService
                .CreateNewServiceOrderAsync(
                    employeeId,
                    clientVendor.Id,
                    currentCompanyId: currentCompanyId,
                    clientSiteId: clientSiteId,
                    vendorSiteId: null);
            // Provider orders get no owner; own-company orders are owned by the creating employee.
            int? ownerId = asProvider
                ? (int?)null
                : employeeId;
            var orderNumber = await _offlineOrderNumberService
                .GetOrderNumberAsync(currentCompanyId);
            newOrder.OwnerId = ownerId;
            newOrder.OrderStatus =
                (ServiceOrderStatus)ServiceOrderStatusEx.NotSubmitted;
            newOrder.ServiceOrderNumber = orderNumber.Value;
            // The displayed number combines the company id with the drawn sequence number through
            // ServiceOrderUtil.
            newOrder.CustomOrderNumber = ServiceOrderUtil
                .ServiceOrderFullNumber(currentCompanyId, orderNumber.Value);
            
            // Creation and submission share one client local time: the UTC fields hold it
            // converted, while SubmitedOn keeps the local value.
            newOrder.CreatedOnUtc = _sydabexContext.ClientLocalTime.ToUniversalTime();  
            // Submit
            newOrder.SubmitedOnUtc = _sydabexContext.ClientLocalTime.ToUniversalTime();
            
            newOrder.SubmitedOn = _sydabexContext.ClientLocalTime;
            
            newOrder.PaymentStatus =
                (PaymentStatus)PaymentStatusEx.NoBillableService;
            // Internal is true exactly when the client is the employee's own company, which is the
            // same case where asProvider is false.
            newOrder.Internal = clientCompanyId == currentCompanyId;
            newOrder.SubmitedById = employeeId;
            // The order is saved before returning, and the returned Id is read after this save.
            await _orderUow.CompleteAsync(false);
            return newOrder.Id;
        }

        /// <summary>
        /// Draws the number first and throws if none is left, so no copy is made once the numbers
        /// run out.
        /// </summary>
        public async Task<int> CopyServiceOrderAsync(
            int serviceOrderId, CopyOrderFlag copyFulfilmentOptions)
        {
            var orderNumber = await _offlineOrderNumberService
                .GetOrderNumberAsync(_sydabexContext.CompanyId);
            if (!orderNumber.HasValue)
            {
                throw new BusinessException(
                    Resources.Sydabex_ServiceOrderCreate_RunOutOfNumbersError);
            }
            // The common service makes the base copy. The three fields projected below are read
            // from the source and written onto the copy here.
            var newOrder = await _commonOrderService
                .CopyServiceOrderAsync(serviceOrderId);
            // Only shipping address, shipping option and the Internal flag are read from the
            // source row, to avoid loading the full entity.
            var sourceOrder = await _uow.ServiceOrderRepository.Source
                .Where(item => item.Id == serviceOrderId)
                .Select(item => new
                {
                    item.ShippingAddressId,
                    item.Internal,
                    item.ShippingOption
                })
                .FirstOrDefaultAsync();
            newOrder.OrderStatus =
                (ServiceOrderStatus)ServiceOrderStatusEx.NotSubmitted;
            newOrder.ServiceOrderNumber = orderNumber.Value;
            newOrder.CustomOrderNumber = ServiceOrderUtil
                .ServiceOrderFullNumber(_sydabexContext.CompanyId, orderNumber.Value);
            newOrder.SubmitedOn = _sydabexContext.ClientLocalTime;
            newOrder.PaymentStatus =
                (PaymentStatus)PaymentStatusEx.NoBillableService;
            newOrder.ShippingAddressId = sourceOrder.ShippingAddressId;
            newOrder.Internal = sourceOrder.Internal;
            newOrder.ShippingOption = sourceOrder.ShippingOption;
            // The copy is saved before scheduling, because ScheduleOrderAsync loads the order
            // again by id and reads its CopiedFromOrderId.
            await _orderUow.CompleteAsync(false);
            await ScheduleOrderAsync(newOrder.Id, copyFulfilmentOptions);
            // The shipment status is set after scheduling and stored by a final save.
            newOrder.UpdateShipmentStatus(
                ShipmentStatus.NotShipped,
                _sydabexContext.EmployeeId,
                _sydabexContext.ClientLocalTime);
            // A second save stores the shipment status set after scheduling.
            await _orderUow.CompleteAsync(false);
            return newOrder.Id;
        }

        /// <summary>
        /// Order of steps: stamp and save the order, copy fulfilment data if any flag is set, then
        /// build forms for new items. This way the form step runs after any copied measurement data
        /// is already saved.
        /// </summary>
        private async Task ScheduleOrderAsync(
            int serviceOrderId, CopyOrderFlag copyFulfilmentOptions)
        {
            var serviceOrder = await _uow.ServiceOrderRepository
                .FindAsync(serviceOrderId);

            await UpdateServiceOrderAsync(serviceOrder);

            if (copyFulfilmentOptions != CopyOrderFlag.None)
            {
                await CopyFulfilmentDetailsAsync(
                    serviceOrderId, serviceOrder.CopiedFromOrderId.GetValueOrDefault(), copyFulfilmentOptions);
            }
            await CreateNewOrderItemFormsAsync(serviceOrderId);

        }

        /// <summary>
        /// Every read below runs before the flags are checked, so they happen even when only Roles
        /// is requested. Destination data comes from serviceOrderId; all measurement data comes
        /// from sourceOrderId.
        /// </summary>
        public async Task CopyFulfilmentDetailsAsync(
            int serviceOrderId, int sourceOrderId, CopyOrderFlag flags)
        {
            var destinationOrderItems = await _uow
                .ServiceOrderItemRepository
                .GetServiceOrderItemsAsync(
                    serviceOrderId, true); 

            var destinationOrderItemViews = await _uow.ServiceOrderItemRepository
                .GetServiceOrderItemFormViewsAsync(
                    serviceOrderId);

            var sourceOrderItemViews = await _uow.ServiceOrderItemRepository
                .GetServiceOrderItemFormViewsAsync(
                    sourceOrderId);

            var measurementBatches = await _uow.MeasurementBatchRepository
                .GetMeasurementBatchFormViewsAsync(
                    sourceOrderId);

            var measurementSets = await _uow.MeasurementSetRepository
                .GetMeasurementSetFormViewsAsync(
                    sourceOrderId);

            var measurementPoints = await _uow.MeasurementPointRepository
                .GetMeasurementPointFormViewsAsync(
                    sourceOrderId);

            var measurements = await _uow.MeasurementRepository
                .GetMeasurementFormViewsAsync(
                    sourceOrderId);

            var measurementFields = await _uow.MeasurementFieldRepository
                .GetMeasurementFieldFormViewsAsync(
                    sourceOrderId);

            var tolerances = await _uow.MeasurementPointToleranceRepository
                .GetMeasurementPointToleranceFormViewsAsync(
                    sourceOrderId);

            var measurementTools = await _uow.MeasurementToolRepository
                .GetMeasurementToolFormViewsAsync(
                    sourceOrderId);

            // Ids of the destination order's items; their existing measurement data is deleted
            // before the copy is added.
            var serviceOrderItemIds = destinationOrderItemViews
                .Select(item => item.ServiceOrderItemId)
                .ToArray();

            var conditions = await _uow.MeasurementConditionRepository.
                GetMeasurementConditionsByOrder(
                    sourceOrderId);

            var factors = await _uow.MeasurementConditionFactorRepository.
                GetMeasurementConditionFactorsByOrder(
                    sourceOrderId);

            // Clear previous and create new assignments.
            if ((flags & CopyOrderFlag.Roles) == CopyOrderFlag.Roles)
            {
                // Bitwise test: Roles counts as set when its bits are present, whatever other
                // flags are combined with it.
                await _serviceOrderAssignmentService
                    .ClearOrderAssignmentAsync(
                        serviceOrderId);

                await _serviceOrderAssignmentService
                    .CopyAssignmentsToOtherOrderAsync(
                        sourceOrderId, serviceOrderId);
            }
            // Clear previous and create new measurements
            if ((flags & CopyOrderFlag.MeasurementPoints) ==
                CopyOrderFlag.MeasurementPoints)
            {
                // Existing measurements are deleted first, so copied data replaces what the
                // destination items had instead of adding to it.
                await _measurementInitService
                    .DeleteMeasurementsAndRelatedAsync(serviceOrderItemIds);

                var employeeId = _sydabexContext.EmployeeId;
                var employeeContextView = await _employeeService
                    .GetEmployeeContextViewAsync(
                        employeeId);
                // The visitor receives the destination items together with all source views, the
                // flags, the employee context and the client time, and builds new entities into
                // ResultEntities.
                var visitor = new CopyFulfilmentVisitor(
                    destinationOrderItems,
                    sourceOrderItemViews,
                    measurementBatches,
                    measurementSets,
                    measurementPoints,
                    measurements,
                    conditions,
                    factors,
                    measurementFields,
                    tolerances,
                    measurementTools,
                    flags,
                    employeeContextView,
                    _sydabexContext.ClientLocalTime);
                // AcceptServiceOrderItems must run before the AddRange calls, because they read
                // the collections it fills.
                visitor.AcceptServiceOrderItems();
                _uow.MeasurementBatchRepository.AddRange(
                    visitor.ResultEntities.MeasurementBatches, false);
                _uow.MeasurementSetRepository.AddRange(
                    visitor.ResultEntities.MeasurementSets, false);
                _uow.MeasurementPointRepository.AddRange(
                    visitor.ResultEntities.MeasurementPoints, false);
                _uow.MeasurementRepository.AddRange(
                    visitor.ResultEntities.Measurements, false);
                _uow.MeasurementFieldRepository.AddRange(
                    visitor.ResultEntities.MeasurementFields, false);
                _uow.MeasurementPointToleranceRepository.AddRange(
                    visitor.ResultEntities.MeasurementPointTolerances, false);
                _uow.MeasurementConditionRepository.AddRange(
                    visitor.ResultEntities.Conditions, false);
                _uow.MeasurementConditionFactorRepository.AddRange(
                    visitor.ResultEntities.Factors, false);

                // Tools are added only when MeasurementPoints is also set. For example, flags
                // Roles|MeasurementTools copy assignments but no tools, since the enclosing block
                // is skipped.
                if ((flags & CopyOrderFlag.MeasurementTools) ==
                    CopyOrderFlag.MeasurementTools)
                {
                    _uow.MeasurementToolRepository.AddRange(
                        visitor.ResultEntities.MeasurementTools, false);
                }

                // One save stores every measurement collection added above together.
                await _uow.CompleteAsync();

            }

        }

        /// <summary>
        /// Returns early with no save when the repository reports no new item records for the
        /// order.
        /// </summary>
        private async Task CreateNewOrderItemFormsAsync(int serviceOrderId)
        {
            var newViews = await _uow.ServiceOrderItemRepository
                .GetNewOrderItemRecordViewsAsync(
                    serviceOrderId);
            var serviceOrderItemIds = newViews
                .Select(item => item.ServiceOrderItemId).ToArray();
            if (serviceOrderItemIds.Empty())
            {
                return;
            }
            // Asset service record ids come from the same views as the item ids, so both arrays
            // follow the same view order.
            var assetServiceRecordIds = newViews
                .Select(item => item.AssetServiceRecordId)
                .ToArray();
            // Measurements
            await _measurementInitService.
                CreateMeasurementFormsAsync(serviceOrderItemIds);
            // Fields
            await _commonOrderItemService
                .CreateOrderItemFieldsAsync(
                    serviceOrderItemIds);
            // Tools
            await _commonOrderItemService
                .TrySetToolServiceRecordsAsync(
                    assetServiceRecordIds);

            // Status History
            var entities = await _uow.ServiceOrderItemRepository
               .GetEntitiesAsync(serviceOrderItemIds);
            // Each new item is set to Pending and gets a history entry built from its id, an empty
            // string, the Pending text and the Pending status. All of these are stored by the
            // single save after the loop.
            foreach (var entity in entities)
            {
                entity.WorkStatus = (WorkStatus)WorkStatusEx.Pending;
                await _serviceOrderItemStatusHistoryService.AddServiceOrderItemStatusToHistoryAsync(
                     AddServiceOrderItemStatusToHistoryDescriptor.Create(
                     entity.Id,
                     string.Empty,
                     WorkStatusExtension.ToText(WorkStatusEx.Pending),
                     (WorkStatus)WorkStatusEx.Pending,
                     false));
            }
            await _uow.CompleteAsync();
        }

        
        /// <summary>
        /// This query and the ones that follow return the repository result unchanged and add no
        /// checks.
        /// </summary>
        public async Task<List<FulfilmentClientOrderView>> GetFulfilmentClientOrdersAsync(
            int providerCompanyId)
        {
            var results = await _uow.ServiceOrderRepository
                .GetFulfilmentClientOrdersAsync(
                    providerCompanyId);
            return results;
        }

        public async Task<List<FulfilmentInternalOrderView>> GetFulfilmentInternalOrdersAsync(
            int providerCompanyId)
        {
            var results = await _uow.ServiceOrderRepository
                .GetFulfilmentInternalOrdersAsync(
                    providerCompanyId);
            return results;
        }

        public async Task<FulfilmentOrderInfoView> GetFulfilmentOrderInfoViewAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository
                .GetFulfilmentOrderInfoViewAsync(
                    serviceOrderId);
            return result;
        }

        public async Task<OrderInfoHeaderView> GetOrderInfoHeaderViewAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.
                GetOrderInfoHeaderViewAsync(
                    serviceOrderId);
            return result;
        }


        public async Task<int?> GetVendorSiteIdAsync(
           int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.
                GetVendorSiteIdAsync(
                    serviceOrderId);
            return result;
        }


        /// <summary>
        /// A missing order is ignored without error.
        /// </summary>
        public async Task UpdatePaymentStatusAsync(
            int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository
                .FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }
            var paymentStatus = serviceOrder.PaymentStatus;
            // PaymentUtil recomputes the status from the Internal flag, grand total, paid amount
            // and invoice date, writing through the ref local. That local is then copied back onto
            // the entity.
            PaymentUtil.UpdatePaymentStatus(
                serviceOrder.Internal,
                serviceOrder.GrandTotal,
                serviceOrder.PaidAmount,
                serviceOrder.InvoicedOn,
                ref paymentStatus);
            serviceOrder.PaymentStatus = paymentStatus;
            await UpdateServiceOrderAsync(serviceOrder);
        }

        /// <summary>
        /// Stamps the last-updated time and the employee alias name, then saves the whole _uow.
        /// Callers depend on this save to persist edits they made before calling, such as the
        /// employee signatures.
        /// </summary>
        public async Task UpdateServiceOrderAsync(
            ServiceOrder serviceOrder)
        {
            serviceOrder.LastUpdatedOn = _sydabexContext.ClientLocalTime;
            serviceOrder.LastUpdatedBy = _sydabexContext.EmployeeAliasFullName;
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Returns false without saving or publishing when the order is missing or the comment is
        /// unchanged; for example, sending the same text twice publishes only once. The event is
        /// published only after the save completes.
        /// </summary>
        public async Task<bool> UpdatePrivateCommentAsync(
           int serviceOrderId, string privateComment)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(
                serviceOrderId);
            if (serviceOrder == null || serviceOrder.ServicePrivateComments == privateComment)
            {
                return false;
            }
            serviceOrder.ServicePrivateComments = privateComment;
            await _uow.CompleteAsync();
            // Send event.
            await _eventPublisher.PublishAsync(
                new ServicePrivateCommentUpdatedEvent(serviceOrderId));
            return true;
        }

        /// <summary>
        /// A missing order is ignored; otherwise only the update stamp is applied and saved.
        /// </summary>
        public async Task UpdateServiceOrderAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository
                .FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }
            await UpdateServiceOrderAsync(serviceOrder);
        }

        public async Task<int> GetCurrencyIdAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.GetCurrencyIdAsync(
                serviceOrderId);
            return result;
        }

        public async Task<string> GetCurrencyCultureAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.GetCurrencyCultureAsync(
                serviceOrderId);
            return result;
        }

        /// <summary>
        /// An order with no items is never ready. Otherwise it is ready when no item is Pending or
        /// InProcess: items in Pending and InProcess give false, while items only in other statuses
        /// give true.
        /// </summary>
        public async Task<bool> IsOrderReadyToCompleteAsync(int serviceOrderId)
        {

            var workStatusIds = await _uow.ServiceOrderItemRepository.
                Source.Where(item => item.ServiceOrderId == serviceOrderId).
                Select(item => item.WorkStatus)
                .ToArrayAsync();

            if (!workStatusIds.IsAny())
            {
                return false;
            }

            var result = !workStatusIds.Where(item =>
                item == WorkStatus.Pending || item == WorkStatus.InProcess).IsAny();

            return result;

        }

        /// <summary>
        /// Returns the repository task directly without awaiting it.
        /// </summary>
        public Task<int?> GetServiceOrderItemIdAsync(
           int serviceOrderId, string searchText)
        {
            var result = _uow.ServiceOrderItemRepository.GetServiceOrderItemIdAsync(serviceOrderId, searchText);
            return result;
        }

        /// <summary>
        /// A missing order is ignored. When the current company is the order's client, the current
        /// employee's profile client signature is overwritten as well.
        /// </summary>
        public async Task UpdateClientSignatureAsync(
            int serviceOrderId, byte[] signature)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null) 
            {
                return;
            }

            // Update employee profile client signature
            var isOrderClient = await _uow.ServiceOrderRepository.IsOrderClientCompanyAsync(
                serviceOrderId, _sydabexContext.CompanyId);
            if (isOrderClient)
            {
                var employee = await _uow.EmployeeRepository.FindAsync(
                    _sydabexContext.EmployeeId);
                employee.ClientSignature = signature;
            }

            // Update the order client signature.
            serviceOrder.UpdateSigningInformation(
                signature, _sydabexContext.ClientLocalTime, false);

            

            // One save stores both the employee profile change and the order's signing
            // information.
            await UpdateServiceOrderAsync(serviceOrder);
        }

        /// <summary>
        /// Mirrors the client version. The profile is updated only when the current company is the
        /// order's vendor, and true is passed to mark the vendor signature.
        /// </summary>
        public async Task UpdateVendorSignatureAsync(
            int serviceOrderId, byte[] signature)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(serviceOrderId);
            if (serviceOrder == null)
            {
                return;
            }
            // Update employee profile vendor signature
            var isOrderVendor = await _uow.ServiceOrderRepository.IsOrderVendorCompanyAsync(
                serviceOrderId, _sydabexContext.CompanyId);
            if (isOrderVendor )
            {
                var employee = await _uow.EmployeeRepository.FindAsync(
                    _sydabexContext.EmployeeId);
                employee.VendorSignature = signature;
            }


            // Update the order vendor signature.
            serviceOrder.UpdateSigningInformation(
                signature, _sydabexContext.ClientLocalTime, true);
            await UpdateServiceOrderAsync(serviceOrder);
        }

        public async Task<List<ServiceOrderPartView>> GetServiceOrderPartViewsAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderItemPartRepository.GetServiceOrderPartViewsAsync(
                serviceOrderId);
            return result;
        }

        /// <summary>
        /// When the order has no client signature (null or zero length), the current employee's
        /// stored client signature is put into the returned view only; nothing is saved.
        /// </summary>
        public async Task<SignatureView> GetOrderClientSignatureViewAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.GetOrderClientSignatureViewAsync(
                serviceOrderId);
            if (result.Signature == null || result.Signature.Length == 0)
            {
                result.Signature = await _uow.EmployeeRepository.GetClientSignatureAsync(
                    _sydabexContext.EmployeeId);
            }
            return result;
        }

        /// <summary>
        /// Vendor counterpart: an empty order signature falls back to the current employee's stored
        /// vendor signature.
        /// </summary>
        public async Task<SignatureView> GetOrderVendorSignatureViewAsync(
            int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.GetOrderVendorSignatureViewAsync(
                serviceOrderId);
            if (result.Signature == null || result.Signature.Length == 0)
            {
                result.Signature = await _uow.EmployeeRepository.GetVendorSignatureAsync(
                    _sydabexContext.EmployeeId);
            }
            return result;
        }

        /// <summary>
        /// The readiness check runs first and throws before the status changes; in-progress items
        /// are completed before the order is marked Completed and saved.
        /// </summary>
        public async Task SetReadyStatusToOrderAsync(int serviceOrderId)
        {
            var serviceOrder = await _uow.ServiceOrderRepository.FindAsync(
                serviceOrderId);
            await CompleteOrderProgressItemsAsync(serviceOrderId);
            serviceOrder.OrderStatus = (ServiceOrderStatus)
                ServiceOrderStatusEx.Completed;
            await _uow.CompleteAsync();
        }

        /// <summary>
        /// Uses the repository's readiness query rather than IsOrderReadyToCompleteAsync in this
        /// class. A not-ready order raises BusinessException with the localized message.
        /// </summary>
        private async Task CompleteOrderProgressItemsAsync(int serviceOrderId)
        {

            var isReady = await _uow
                .ServiceOrderItemRepository
                .IsOrderReadyToCompleteAsync(serviceOrderId);
            if (!isReady)
            {
                throw new BusinessException(
                    Resources.ServiceOrder_OrderCanNotBeSetAsReady);
            }

            await _orderItemService.CompleteInProgressItemsAsync(
                serviceOrderId);
        }

        public async Task<ServiceContractsView> GetServiceOrderContractViewAsync(int serviceOrderId)
        {
            var result = await _uow.ServiceOrderRepository.GetServiceOrderContractViewAsync(serviceOrderId);
            return result;
        }
    }
}
