/*
 * Records status changes of service order items in a history table. When the current company has
 * its own configured item statuses, the status name comes from those; otherwise it comes from the
 * caller or from a localized resource keyed by the work status. Both add methods read the company,
 * employee and client local time from the order context. Each new entry also carries the item's
 * previously recorded status name. Entries are queued on the unit of work and saved with one
 * commit per call, and a read method returns history views straight from the repository.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Models.ServiceOrderItemStatus;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Domain.Specifications;
using ServiceOrderCommon.Domain.Views.ServiceOrderItemStatusHistory;
using ServiceOrderCommon.Service.Context.Interfaces;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Storage.Persistence.Uow;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public class ServiceOrderItemStatusHistoryService : IServiceOrderItemStatusHistoryService
    {
        #region [ Campos ]
        private readonly IOrderContext _orderContext;
        private readonly IOrderUnitOfWork _uow;
        #endregion

        #region [ Construtores ]
        public ServiceOrderItemStatusHistoryService(IOrderContext orderContext, IOrderUnitOfWork uow)
        {
            _orderContext = orderContext;
            _uow = uow;
        }
        #endregion

        #region [ Métodos Públicos ]
        public async Task BulkAddServiceOrderItemStatusToHistoryAsync(int[] serviceOrderItemIds, string statusName = "", Sydabex.Core.Lib.Enums.WorkStatus statusType = Sydabex.Core.Lib.Enums.WorkStatus.ItemCriado, string explanation = "")
        {
            // An empty id array returns before any repository call, so nothing is queried or
            // committed.
            if (serviceOrderItemIds.Empty())
            {
                return;
            }

            var companyId = _orderContext.Company.Id;
            var thereIsOrderItemStatus = await _uow.ServiceOrderItemStatusRepository.AnyOrderItemStatusExistAsync(companyId);
            var serviceOrderItemStatusName = statusName;

            // If the company has configured statuses, the lookup by status type and given name
            // replaces the caller's name. Otherwise the caller's name is kept as passed.
            if (thereIsOrderItemStatus)
            {
                serviceOrderItemStatusName = await _uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusNameAsync(companyId, statusType, statusName);
            }

            if (serviceOrderItemStatusName.IsNullOrWhiteSpace())
            {
                // The resource key uses the enum's G format, which is the member name. For
                // example, WorkStatus.ItemCriado gives the key
                // LightManager_OrderItem_WorkStatus_ItemCriado.
                serviceOrderItemStatusName = Resources.Message.ResourceManager.GetString($"LightManager_OrderItem_WorkStatus_{statusType:G}");
            }

            // The previous history for every id is fetched in one query and then filtered in
            // memory for each item inside the loop.
            var previousServiceOrderItemStatusesHistory = await _uow.ServiceOrderItemStatusHistoryRepository.GetLastAddedToHistoryServiceOrderItemStatusViewsAsync(serviceOrderItemIds);

            foreach (var serviceOrderItemId in serviceOrderItemIds)
            {
                // Takes the newest entry by CreatedOnUtc for this item. An item with no history
                // gives null, so a null previous status name is passed on.
                var lastAddedToHistoryServiceOrderItemStatus = previousServiceOrderItemStatusesHistory
                    .Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                    .OrderByDescending(item => item.CreatedOnUtc)
                    .FirstOrDefault();

                var serviceOrderItemStatusHistory = ServiceOrderItemStatusHistory.CreateWithoutStatusChangeRoles(_orderContext.ClientLocalTime, serviceOrderItemStatusName, serviceOrderItemId, _orderContext.Employee.Id, lastAddedToHistoryServiceOrderItemStatus?.SelectedStatusName, explanation);

                _uow.ServiceOrderItemStatusHistoryRepository.Add(serviceOrderItemStatusHistory);
            }

            // All queued entries are committed together after the loop, so one call writes the
            // whole batch in a single save.
            await _uow.CompleteAsync(false);
        }
        public async Task AddServiceOrderItemStatusToHistoryAsync(AddServiceOrderItemStatusToHistoryDescriptor descriptor)
        {
            var serviceOrderItemStatusName = descriptor.StatusName;
            var companyId = _orderContext.Company.Id;

            // Unlike the bulk method, the name filter is added only when the descriptor name is
            // non-blank, and an unmatched configured status stops the method.
            if (await _uow.ServiceOrderItemStatusRepository.AnyOrderItemStatusExistAsync(companyId))
            {
                var specification = new ServiceOrderItemStatusByCompanySpecification(companyId).And(new StatusByStatusTypeSpecification(descriptor.StatusType));

                if (descriptor.StatusName.IsNotNullOrWhiteSpace())
                {
                    specification = specification.And(new StatusByNameSpecification(descriptor.StatusName));
                }

                serviceOrderItemStatusName = await _uow.ServiceOrderItemStatusRepository.GetServiceOrderItemStatusNameAsync(specification);

                if (serviceOrderItemStatusName.IsNullOrWhiteSpace())
                {
                    // The company has configured statuses but none match the type and name, so no
                    // history entry is written.
                    return;
                }
            }

            var serviceOrderItemStatusHistoryByItemSpecification = new ServiceOrderItemStatusHistoryByItemSpecification(descriptor.ServiceOrderItemId);
            var lastAddedToHistoryServiceOrderItemStatusName = await _uow.ServiceOrderItemStatusHistoryRepository.GetLastAddedServiceOrderItemStatusNameAsync(serviceOrderItemStatusHistoryByItemSpecification);
            // Coalesce offers the resource text for the status type as the alternative to the
            // resolved name. This path is reached when the company has no configured statuses.
            var serviceOrderItemStatusHistory = ServiceOrderItemStatusHistory.Create(_orderContext.ClientLocalTime, serviceOrderItemStatusName.Coalesce(Resources.Message.ResourceManager.GetString($"LightManager_OrderItem_WorkStatus_{descriptor.StatusType:G}")), descriptor.ServiceOrderItemId, _orderContext.Employee.Id, descriptor.Explanation, descriptor.IsPasswordReentered, lastAddedToHistoryServiceOrderItemStatusName);

            _uow.ServiceOrderItemStatusHistoryRepository.Add(serviceOrderItemStatusHistory);
            await _uow.CompleteAsync(false);
        }
        public Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync(int serviceOrderItemId)
        {
            return _uow.ServiceOrderItemStatusHistoryRepository.GetServiceOrderItemStatusHistoryViewsAsync(serviceOrderItemId);
        }
        #endregion
    }
}
