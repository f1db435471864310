/*
 * Reassigns service levels on service order items, switches an item's service agreement, and
 * copies items, tasks, parts and assignments from one order into another. The reassign and
 * agreement paths run the same chain of steps: clear empty tasks, delete measurements that were
 * not serviced, rewrite item segments through UpdateServiceOrderItemsAsync, refresh asset service
 * levels, rebuild measurement forms, set tool service records, update results, publish a
 * price-changed event, and recalculate order prices and taxes. The copy methods build new entities
 * through the shared unit of work and commit with CompleteAsync(false). The order context supplies
 * the current company, the employee and the client local time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MediatR;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Models.Assets;
using ServiceOrderCommon.Domain.Views.ServiceOrderItem;
using ServiceOrderCommon.Service.Communications.Events;
using ServiceOrderCommon.Service.Communications.Events.OrderItem;
using ServiceOrderCommon.Service.Extensions;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors.OrderItem;
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using DomainModels = ServiceOrderCommon.Domain.Models.Orders;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        #region reasign service level

        /// <summary>
        /// Rebuilds the service level data of the given items in one order. Each item's level comes
        /// from the level option view the repository returns for that item. Items without a level
        /// view still have their tasks and measurements cleared, but they get no new forms, results
        /// or price event.
        /// </summary>
        public async Task ReassignServiceLevelAsync(
          int serviceOrderId,
          int[] serviceOrderItemIds)
        {
            // A null or empty id array returns before any query runs.
            if (serviceOrderItemIds == null || serviceOrderItemIds.Empty())
                return;
            int currentCompanyId = this._orderContext.Company.Id;
            ServiceOrderStatusView orderInfo = await this.GetServiceOrderStatusViewAsync(serviceOrderId);
            List<DomainModels.ServiceOrderItem> orderItems = await this._uow.ServiceOrderItemRepository.GetServiceOrderItemsAsync(serviceOrderId, serviceOrderItemIds, true);
            // The && binds tighter than ||, so the last part means the current company is neither
            // the order's client nor its vendor. Nothing changes when no items load, when the
            // order status is final, or when the company test fails.
            if (orderItems.Empty<DomainModels.ServiceOrderItem>() || orderInfo.OrderStatus.IsFinal() || orderInfo.ClientCompanyId != currentCompanyId && orderInfo.VendorCompanyId != currentCompanyId)
                return;
            // Level views are fetched with the ids the caller passed in, before the next line
            // narrows those ids.
            List<OrderItemLevelOptionsView> levelViews = await this._uow.ServiceOrderItemRepository.GetOrderItemLevelOptionsViewsAsync(serviceOrderItemIds);
            // Replaces the caller's ids with the unique ids of the items the repository returned.
            // For example, [5, 5, 9] where only item 5 loads becomes [5], so later steps touch
            // only loaded items.
            serviceOrderItemIds = ((IEnumerable<DomainModels.ServiceOrderItem>)orderItems).SelectUniqueAsArray<DomainModels.ServiceOrderItem, int>((Func<DomainModels.ServiceOrderItem, int>)(item => item.Id));
            // Old tasks and not-serviced measurements are removed before the new segments are
            // written, so leftovers of the previous level do not stay on the item.
            await this.ClearEmptyServiceOrderItemTasksAsync(serviceOrderItemIds);
            await this._measurementInitService.DeleteNotServicedMeasurementsAndRelatedAsync(serviceOrderItemIds);
            // The distinct service level ids across all level views are passed along with the item
            // ids.
            int[] serviceLevelIds = ((IEnumerable<OrderItemLevelOptionsView>)levelViews).SelectUniqueAsArray<OrderItemLevelOptionsView, int>((Func<OrderItemLevelOptionsView, int>)(item => item.ServiceLevelId));
            await this.UpdateServiceOrderItemsAsync(new OrderItemsUpdateDescriptor()
            {
                ServiceLevelIds = serviceLevelIds,
                ServiceOrderItemIds = serviceOrderItemIds,
                ServiceOrderInfo = orderInfo,
                SegmentUpdateModelCreator = (Func<AsrItemView, ServiceSegmentUpdateView>)(view =>
                {
                    // Matches the asset record view to its level view by order item id. When no
                    // level view matches, the creator returns null instead of a segment.
                    OrderItemLevelOptionsView levelView = levelViews.FirstOrDefault<OrderItemLevelOptionsView>((Func<OrderItemLevelOptionsView, bool>)(item => item.ServiceOrderItemId == view.ServiceOrderItemId));
                    return levelView != null ? ServiceSegmentUpdateView.Create(view.AssetId, view.ProductId, new int?(levelView.ServiceLevelId), levelView.AllowVendorSelectSpecifications, levelView.ServiceLevelName, levelView.ServiceLevelCode, levelView.DocumentNumber, levelView.DocumentSection, levelView.OptionIds.ToArray(), new int?(levelView.ServiceGroupId), levelView.ServiceGroupName, levelView.AsFoundStandardGroupId, levelView.AsLeftStandardGroupId, levelView.ClientNotes, true, levelView.ServicePricingId, levelView.ServiceAgreementId, levelView.ServiceAgreementItemId, levelView.ServiceAgreementPoNumber) : (ServiceSegmentUpdateView)null;
                })
            });
            // Keeps only the ids that have a level view. For example, ids [5, 9] with a level view
            // only for 5 give [5], and only item 5 gets measurement forms, results and the price
            // event.
            int[] orderItemIdsToUpdate = ((IEnumerable<int>)serviceOrderItemIds).Where<int>((Func<int, bool>)(item => levelViews.Any<OrderItemLevelOptionsView>((Func<OrderItemLevelOptionsView, bool>)(v => v.ServiceOrderItemId == item)))).ToArray<int>();
            // Items with an OriginalOrderItemId are left out of the asset-level and tool-record
            // updates. This list is not filtered by level views.
            int[] assetServiceRecordIds = ((IEnumerable<DomainModels.ServiceOrderItem>)orderItems).Where<DomainModels.ServiceOrderItem>((Func<DomainModels.ServiceOrderItem, bool>)(item => !item.OriginalOrderItemId.HasValue)).Select<DomainModels.ServiceOrderItem, int>((Func<DomainModels.ServiceOrderItem, int>)(item => item.AssetServiceRecordId)).ToArray<int>();
            await this._orderItemService.UpdateAssetServiceLevelAsync(assetServiceRecordIds);
            await this._measurementInitService.CreateMeasurementFormsAsync(orderItemIdsToUpdate);
            await this._orderItemService.TrySetToolServiceRecordsAsync(assetServiceRecordIds);
            await this._orderItemService.UpdateServiceOrderItemResultsAsync(orderItemIdsToUpdate);
            // The price-changed event is published before the order totals are recalculated on the
            // next line.
            await this._mediator.Publish((INotification)new OrderItemPriceChangedEvent(orderItemIdsToUpdate));
            await this.RecalculateOrderPricesAndTaxesAsync(orderInfo.ServiceOrderId);
        }

        #endregion

        #region service agreement methods

        /// <summary>
        /// Sets or clears the service agreement on one order item, then rebuilds that item's
        /// service level data with the agreement values.
        /// </summary>
        public async Task ApplyServiceAgreementPricingAsync(
          int serviceOrderItemId,
          int? serviceAgreementId,
          int? serviceAgreementItemId,
          int? selectedServicePricingId)
        {
            // The item is loaded with no null check, so a missing id fails at the comparison
            // below.
            DomainModels.ServiceOrderItem orderItem = await this._uow.ServiceOrderItemRepository.GetServiceOrderItemAsync(serviceOrderItemId, true);
            int[] serviceLevelIds;
            // Returns when the agreement does not change, including when both the stored agreement
            // and the argument are null.
            if (orderItem.ServiceAgreementId == serviceAgreementId)
                return;
            // Clearing the agreement nulls both the agreement and the agreement item. The work is
            // then handed to ReassignServiceLevelAsync for this one item, which applies its own
            // status and company checks.
            if (!serviceAgreementId.HasValue)
            {
                await this._orderItemService.UpdateAgreementAsync(serviceOrderItemId, new int?(), new int?());
                await this.ReassignServiceLevelAsync(orderItem.ServiceOrderId, new int[1] { serviceOrderItemId });
            }
            else
            {
                // When no agreement item is given, one is looked up among the agreement's items:
                // first by the item's asset, then by the asset's root category.
                if (!serviceAgreementItemId.HasValue)
                {
                    List<AgreementItemAssetView> agreementItemAssetViews = await this._uow.ServiceAgreementItemRepository.GetAgreementAssetViewsAsync(serviceAgreementId);
                    // The item is loaded again, and this new instance supplies the asset, the
                    // order id and the asset service record id used later.
                    orderItem = await this._uow.ServiceOrderItemRepository.GetServiceOrderItemAsync(serviceOrderItemId, true);
                    int assetId = orderItem.AssetServiceRecord.AssetId;
                    serviceAgreementItemId = agreementItemAssetViews.FirstOrDefault<AgreementItemAssetView>((Func<AgreementItemAssetView, bool>)(item =>
                    {
                        int? itemAssetId = item.AssetId;
                        int expectedAssetId = assetId;
                        // The non-short-circuit & with HasValue means a null AssetId never
                        // matches. A null gives GetValueOrDefault 0, which could equal an asset id
                        // of 0, but HasValue is false.
                        return itemAssetId.GetValueOrDefault() == expectedAssetId & itemAssetId.HasValue;
                    }))?.ServiceAgreementItemId;
                    if (!serviceAgreementItemId.HasValue)
                    {
                        // Falls back to the asset's root category only when no agreement item
                        // names the asset directly. The same null rule applies to CategoryId.
                        int rootId = await this._uow.AssetRepository.GetRootCategoryIdAsync(assetId);
                        serviceAgreementItemId = agreementItemAssetViews.FirstOrDefault<AgreementItemAssetView>((Func<AgreementItemAssetView, bool>)(item =>
                        {
                            int? categoryId = item.CategoryId;
                            int expectedCategoryId = rootId;
                            return categoryId.GetValueOrDefault() == expectedCategoryId & categoryId.HasValue;
                        }))?.ServiceAgreementItemId;
                    }
                }
                // The agreement is stored before the status and company checks. On a final order,
                // or for a company that is neither client nor vendor, the agreement still changes
                // but nothing is recalculated. The agreement item can still be null here if
                // neither lookup matched.
                await this._orderItemService.UpdateAgreementAsync(serviceOrderItemId, new int?(serviceAgreementId.Value), serviceAgreementItemId);
                int currentCompanyId = this._orderContext.Company.Id;
                ServiceOrderStatusView orderInfo = await this.GetServiceOrderStatusViewAsync(orderItem.ServiceOrderId);
                // Same guard as ReassignServiceLevelAsync, written in positive form.
                if (!orderInfo.OrderStatus.IsFinal() && (orderInfo.ClientCompanyId == currentCompanyId || orderInfo.VendorCompanyId == currentCompanyId))
                {
                    List<OrderItemLevelOptionsView> levelViews = await this._uow.ServiceOrderItemRepository.GetOrderItemLevelOptionsViewsAsync(new int[1] { serviceOrderItemId });
                    OrderItemLevelOptionsView serviceLevelInfo = levelViews.FirstOrDefault<OrderItemLevelOptionsView>((Func<OrderItemLevelOptionsView, bool>)(item => item.ServiceOrderItemId == serviceOrderItemId));
                    // Without a level view for the item, the method stops after storing the
                    // agreement.
                    if (serviceLevelInfo != null)
                    {
                        await this.ClearEmptyServiceOrderItemTasksAsync(new int[1] { serviceOrderItemId });
                        await this._measurementInitService.DeleteNotServicedMeasurementsAndRelatedAsync(new int[1] { serviceOrderItemId });
                        serviceLevelIds = ((IEnumerable<OrderItemLevelOptionsView>)levelViews).SelectUniqueAsArray<OrderItemLevelOptionsView, int>((Func<OrderItemLevelOptionsView, int>)(item => item.ServiceLevelId));
                        // The segment takes the new agreement id. It uses the resolved agreement
                        // item when there is one, and otherwise the agreement item from the level
                        // view.
                        await this.UpdateServiceOrderItemsAsync(new OrderItemsUpdateDescriptor()
                        {
                            ServiceLevelIds = serviceLevelIds,
                            ServiceOrderItemIds = new int[1] { serviceOrderItemId },
                            ServiceOrderInfo = orderInfo,
                            SegmentUpdateModelCreator = (Func<AsrItemView, ServiceSegmentUpdateView>)(view => ServiceSegmentUpdateView.Create(view.AssetId, view.ProductId, new int?(serviceLevelInfo.ServiceLevelId), serviceLevelInfo.AllowVendorSelectSpecifications, serviceLevelInfo.ServiceLevelName, serviceLevelInfo.ServiceLevelCode, serviceLevelInfo.DocumentNumber, serviceLevelInfo.DocumentSection, serviceLevelInfo.OptionIds.ToArray(), new int?(serviceLevelInfo.ServiceGroupId), serviceLevelInfo.ServiceGroupName, serviceLevelInfo.AsFoundStandardGroupId, serviceLevelInfo.AsLeftStandardGroupId, serviceLevelInfo.ClientNotes, true, serviceLevelInfo.ServicePricingId, serviceAgreementId, serviceAgreementItemId ?? serviceLevelInfo.ServiceAgreementItemId, serviceLevelInfo.ServiceAgreementPoNumber))
                        });
                        // Unlike ReassignServiceLevelAsync, the asset service record is updated
                        // even when the item has an OriginalOrderItemId.
                        await this._orderItemService.UpdateAssetServiceLevelAsync(new int[1] { orderItem.AssetServiceRecordId });
                        await this._measurementInitService.CreateMeasurementFormsAsync(new int[1]
                        {
              serviceOrderItemId
                        });
                        await this._orderItemService.TrySetToolServiceRecordsAsync(new int[1] { orderItem.AssetServiceRecordId });
                        await this._orderItemService.UpdateServiceOrderItemResultsAsync(new int[1]
                        {
              serviceOrderItemId
                        });
                        // As in the reassign path, the price event comes before the order-level
                        // recalculation.
                        await this._mediator.Publish((INotification)new OrderItemPriceChangedEvent(new int[1]
                        {
              serviceOrderItemId
                        }));
                        await this.RecalculateOrderPricesAndTaxesAsync(orderInfo.ServiceOrderId);
                    }
                }
            }
        }

        #endregion

        #region copy service order

        /// <summary>
        /// Adds one destination item per asset segment descriptor built from the source items, as
        /// long as the destination client vendor can see the asset. After that it copies service
        /// levels from the source items and recalculates the destination.
        /// </summary>
        private async Task CopyServiceOrderItemsToDestinationOrderAsync(
          int destinationOrderId,
          int sourceOrderId)
        {
            List<DomainModels.ServiceOrderItem> items = await this._uow.ServiceOrderItemRepository.GetServiceOrderItemsAsync(sourceOrderId, true);
            List<AssetSegmentView> assetAddDescriptors = items.CreateAssetSegmentViews();
            // Distinct asset ids drive the asset view and schedule segment queries, so each asset
            // is queried once however many source items share it.
            int[] validAssetIds = ((IEnumerable<DomainModels.ServiceOrderItem>)items).Select<DomainModels.ServiceOrderItem, int>((Func<DomainModels.ServiceOrderItem, int>)(item => item.AssetServiceRecord.AssetId)).Distinct<int>().ToArray<int>();
            ServiceOrderProcessView destinationServiceOrderInfo = await this.GetServiceOrderProcessViewAsync(destinationOrderId);
            int orderItemNumber = 0;
            // Asset views are restricted by the destination order's ClientVendorId. When none come
            // back, the method returns with nothing added and no completion event.
            List<AssetItemView> assetViews = await this._uow.AssetRepository.GetAssetItemViewsAsync(validAssetIds, new int?(), new int?(((ServiceOrderStatusView)destinationServiceOrderInfo).ClientVendorId));
            if (assetViews.Count == 0)
                return;
            // Due segments are preferred, and the full segment list is only a fallback for
            // descriptors with no due match.
            List<AssetDueServiceView> dueSegments = await this._uow.ServiceScheduleSegmentRepository.GetDueSegmentViewsAsync(validAssetIds);
            List<AssetDueServiceView> allSegments = await this._uow.ServiceScheduleSegmentRepository.GetAssetSegmentViewsAsync(validAssetIds);
            List<DomainModels.ServiceOrderItem> addedItems = new List<DomainModels.ServiceOrderItem>();
            int addedAssets = 0;
            
            foreach (IEnumerable<AssetSegmentView> assetSegmentAddDescriptors in assetAddDescriptors.Split<AssetSegmentView>(100))
            {
                foreach (AssetSegmentView assetDescriptor in assetSegmentAddDescriptors)
                {
                    // Descriptors whose asset is not in the asset views are skipped and use no
                    // item number.
                    AssetItemView assetView = assetViews.FirstOrDefault<AssetItemView>((Func<AssetItemView, bool>)(item => item.AssetId == assetDescriptor.AssetId));
                    if (assetView != null)
                    {
                        AssetDueServiceView dueSegment = dueSegments.FirstOrDefault<AssetDueServiceView>((Func<AssetDueServiceView, bool>)(item =>
                        {
                            if (item.AssetId != assetDescriptor.AssetId)
                                return false;
                            int scheduleSegmentId = item.ScheduleSegmentId;
                            int? descriptorSegmentId = assetDescriptor.ScheduleSegmentId;
                            int descriptorSegmentValue = descriptorSegmentId.GetValueOrDefault();
                            // The & with HasValue means a descriptor whose ScheduleSegmentId is
                            // null never matches. Its item is then added with a null segment.
                            return scheduleSegmentId == descriptorSegmentValue & descriptorSegmentId.HasValue;
                        }));
                        if (dueSegment == null)
                            dueSegment = allSegments.FirstOrDefault<AssetDueServiceView>((Func<AssetDueServiceView, bool>)(item =>
                            {
                                if (item.AssetId != assetDescriptor.AssetId)
                                    return false;
                                int scheduleSegmentId = item.ScheduleSegmentId;
                                int? descriptorSegmentId = assetDescriptor.ScheduleSegmentId;
                                int descriptorSegmentValue = descriptorSegmentId.GetValueOrDefault();
                                return scheduleSegmentId == descriptorSegmentValue & descriptorSegmentId.HasValue;
                            }));
                        // The pre-increment numbers added items from 1 upward, with no gaps for
                        // skipped descriptors.
                        DomainModels.ServiceOrderItem serviceOrderItem = this.AddAssetToServiceOrder(destinationServiceOrderInfo, assetView, dueSegment, ++orderItemNumber, new int?());
                        addedItems.Add(serviceOrderItem);
                        int previousAddedAssets = addedAssets;
                        addedAssets = previousAddedAssets + 1;
                        // Publishes a progress event after each added asset with the running
                        // count, for example 1, 2, 3 for three added assets.
                        await this._mediator.Publish((INotification)new AllProcessedItemsCountEvent(addedAssets));
                    }
                }
                // Commits once for each group that Split(100) yields, not once per item.
                await this._uow.CompleteAsync(false);
            }
            // Ids are read only after every group has been committed.
            int[] orderItemIds = ((IEnumerable<DomainModels.ServiceOrderItem>)addedItems).Select<DomainModels.ServiceOrderItem, int>((Func<DomainModels.ServiceOrderItem, int>)(item => item.Id)).ToArray<int>();
            // The completion event is published even when no asset was added, as long as some
            // asset views were returned.
            await this._mediator.Publish((INotification)new AddingAssetsToOrderCompetedEvent(addedAssets, orderItemIds));
            int[] sourceOrderItemIds = ((IEnumerable<DomainModels.ServiceOrderItem>)items).Select<DomainModels.ServiceOrderItem, int>((Func<DomainModels.ServiceOrderItem, int>)(x => x.Id)).ToArray<int>();
            // Service levels are copied using the source item ids and the new item ids, even when
            // no item was added.
            await this.UpdateServiceLevelFromSourceOrderAsync(sourceOrderId, orderItemIds, sourceOrderItemIds, destinationServiceOrderInfo);
            // Results, item prices, weight, prices and taxes are recalculated only when at least
            // one item was added.
            if (addedItems.Count > 0)
            {
                await this._orderItemService.UpdateServiceOrderItemResultsAsync(orderItemIds);
                await this._orderItemService.RecalculateOrderItemPricesAsync(orderItemIds);
                await this.RecalculateOrderWeightAsync(destinationOrderId);
                await this.RecalculateOrderPricesAndTaxesAsync(destinationOrderId);
            }
        }

        /// <summary>
        /// Copies the source order's tasks into the given order with one commit after all of them
        /// are added.
        /// </summary>
        private async Task CopyServiceOrderTasksAsync(int serviceOrderId, int sourceOrderId)
        {
            // Task numbers restart at 1 and follow the order the task views are returned in, not
            // the source numbering.
            int taskNumber = 1;
            foreach (OrderTaskPriceView taskView in await this._uow.ServiceOrderTaskRepository.GetOrderTaskPriceViewsAsync(sourceOrderId))
            {
                DomainModels.ServiceOrderTask serviceOrderTask = DomainModels.ServiceOrderTask.Create(taskView.TaskName, serviceOrderId, taskView.TimeSpent, taskView.Price, taskView.IsHourly, taskNumber);
                // TaskDetails is not part of Create, so it is copied separately before the task is
                // added.
                serviceOrderTask.TaskDetails = taskView.TaskDetails;
                taskNumber++;
                this._uow.ServiceOrderTaskRepository.Add(serviceOrderTask);
            }
            await this._uow.CompleteAsync(false);
        }

        private async Task CopyServiceOrderPartsAsync(
          int serviceOrderId,
          int sourceOrderId)
        {
            // Each copied part is created as a new order part dated with the client's local date
            // and tagged with the current employee. The Select is lazy, so the parts are built
            // when AddRange enumerates them.
            IEnumerable<DomainModels.ServiceOrderItemPart> entities = ((IEnumerable<ServiceOrderPartView>)await this._uow.ServiceOrderItemPartRepository.GetServiceOrderPartViewsByOrderAsync(sourceOrderId)).Select<ServiceOrderPartView, DomainModels.ServiceOrderItemPart>((Func<ServiceOrderPartView, DomainModels.ServiceOrderItemPart>)(item => DomainModels.ServiceOrderItemPart.CreateOrderPart(serviceOrderId, item.ProductId, item.Name, item.Description, item.Price, item.Discount, item.Quantity, item.IsTaxable, new DateTime?(this._orderContext.ClientLocalTime.Date), new int?(this._orderContext.Employee.Id), this._orderContext.Employee.AliasFullName)));
            this._uow.ServiceOrderItemPartRepository.AddRange(entities);
            await this._uow.CompleteAsync(false);
        }

        private async Task CopyServiceOrderAssignmentAsync(
          int serviceOrderId,
          int sourceOrderId)
        {
            // Only the department and employee are copied, and each new assignment gets a fresh
            // UniqueId instead of the source's.
            IEnumerable<DomainModels.ServiceOrderAssignment> entities = ((IEnumerable<DomainModels.ServiceOrderAssignment>)await this._uow.ServiceOrderAssignmentRepository.GetServiceOrderAssignmentsAsync(sourceOrderId)).Select<DomainModels.ServiceOrderAssignment, DomainModels.ServiceOrderAssignment>((Func<DomainModels.ServiceOrderAssignment, DomainModels.ServiceOrderAssignment>)(item => new DomainModels.ServiceOrderAssignment()
            {
                ServiceOrderId = serviceOrderId,
                DepartmentId = item.DepartmentId,
                EmployeeId = item.EmployeeId,
                UniqueId = Guid.NewGuid()
            }));
            this._uow.ServiceOrderAssignmentRepository.AddRange(entities);
            // All copied assignments are saved in one commit.
            await this._uow.CompleteAsync(false);
        }

        #endregion
    }
}
