/*
 * Collects the task, pricing, attribute, channel, category and service-tag data needed to update
 * the service tasks of chosen order items, and packs it into a ServiceUpdateModel. Each item gets
 * a pricing view: from the empty-level shortcut, from a single explicit pricing, or from
 * agreements with company and client pricings as fallback. The pricing ids found on that path
 * decide which task prices are loaded. Those task prices then decide whether channel, attribute
 * and service-tag lookups run or are replaced by empty lists.
 */
using ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces;
using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Shared.Extensions;
using Sydabex.Core.Shared.Filters.Client;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Utils;
using ServiceOrderCommon.Service.Extensions.ServiceOrders;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.ServiceCapabilities.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.OrderItem;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Shared.Models.Catalog;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Shared.Models.Assets;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using ServiceOrderCommon.Storage.Repositories.Agreements.Views;

namespace ServiceOrderCommon.Service.Services.ServiceOrders
{
    public sealed partial class ServiceOrderService : IServiceOrderService
    {
        private async Task<ServiceUpdateModel> BuildServiceUpdateModelAsync(int[] serviceLevelIds, int[] serviceOrderItemIds, ServiceOrderStatusView serviceOrderInfo, int? servicePricingId = null, IReadOnlyCollection<SegmentServiceView> segmentServiceViews = null)
        {
            // The date part of the client's local time is used both to build the pricing filters
            // and to check whether an explicit pricing is still actual.
            DateTime currentDateTime = _orderContext.ClientLocalTime;
            DateTime today = currentDateTime.Date;
            List<AsrItemView> asrItemViews = await _uow.ServiceOrderItemRepository.GetAsrItemViewsAsync(serviceOrderInfo.ServiceOrderId, serviceOrderItemIds);
            
            // Every requested item starts with a blank pricing view keyed by its id; duplicate ids
            // in serviceOrderItemIds make ToDictionary throw.
            var orderItemPricingViews = serviceOrderItemIds.ToDictionary(
                serviceOrderItemId => serviceOrderItemId,
                serviceOrderItemId => new OrderItemPricingView { ServiceOrderItemId = serviceOrderItemId });

            // With no service levels there are no tasks to price, so only the company and client
            // actual pricing ids are attached to every item and a reduced model is returned.
            if (serviceLevelIds.Empty())
            {
                int? companyServicePricingId = await _uow.ServicePricingRepository.GetCompanyActualServicePricingIdAsync((ServicePricingFilter)serviceOrderInfo.ToServicePricingFilter(today));
                int? clientServicePricingId = await _uow.ServicePricingRepository.GetClientActualServicePricingIdAsync(serviceOrderInfo.ToServicePricingFilter(today));

                foreach (var orderItemId in orderItemPricingViews.Keys.ToList())
                {
                    orderItemPricingViews[orderItemId].ClientServicePricingId = clientServicePricingId;
                    orderItemPricingViews[orderItemId].CompanyServicePricingId = companyServicePricingId;
                }
                var emptyLevelPricingViews = orderItemPricingViews.Select(item => item.Value).ToList();
                return ServiceUpdateModel.CreateWithEmptyServiceLevels(asrItemViews, _orderContext.Employee, serviceOrderInfo.OrderStatus.IsOrderNew(), emptyLevelPricingViews);
            }
            // Distinct product ids keep the category lookup to one entry per product.
            var productIds = asrItemViews
                .Select(item => item.ProductId)
                .Distinct()
                .ToArray();

            var categories = await _uow.CategoryRepository.GetProductCategoryViewsAsync(productIds);

            // Asset ids are shared by the channel-attribute, service-tag lookups below.
            var assetIds = asrItemViews.Select(item => item.AssetId).Distinct().ToList();

            // Reads the "Channels" attribute per asset through the fallback attribute views.
            var channels = await _uow.AssetAttributeRepository.GetAssetFallbackAttributeViewsAsync(assetIds, "Channels");

            // Tasks
            // Get task assigned
            var vendorServiceTaskInfoViews = await _uow.ServiceTaskRepository.GetServiceTaskInfoViewsAsync(
                serviceLevelIds, serviceOrderInfo.VendorCompanyId);

            // Tasks of the chosen levels are read for both the vendor and the client company so
            // either side's tasks can be priced.
            var clientServiceTaskInfoViews = await _uow.ServiceTaskRepository.GetServiceTaskInfoViewsAsync(
                serviceLevelIds, serviceOrderInfo.ClientCompanyId);

            // Union keeps the vendor views first and DistinctBy keeps the first view per
            // ServiceTaskId, so when both companies return the same task id the vendor's view is
            // the one kept.
            var serviceTasks = vendorServiceTaskInfoViews.Union(clientServiceTaskInfoViews)
                .DistinctBy(item => item.ServiceTaskId)
                .ToList();

            var serviceTaskIds = serviceTasks.Select(item => item.ServiceTaskId).ToArray();
            // only needed on many to one if they have a task that does not appear on the linear it's selected as default 
            var serviceLevelCategoryViews = await _uow.ServiceTypeRepository.GetServiceLevelCategoryViewsAsync(serviceOrderInfo.VendorCompanyId, serviceLevelIds);

            // A single segment service overrides any caller pricing id; for example, a passed id
            // of 5 with one segment whose ServicePricingId is 12 leaves 12, and a null segment id
            // sends control into the agreement branch.
            if (segmentServiceViews?.Count == 1)
            {
                // one to many
                servicePricingId = segmentServiceViews.FirstOrDefault().ServicePricingId;
            }

            var servicePricingIds = new List<int?>();

            List<ServiceTaskPricingView> taskPricingViews;

            // Without an explicit pricing, each item's pricing is resolved from agreements first,
            // then company and client actual pricings fill the gaps.
            if (servicePricingId == null)
            {
                var orderItemAgreementViews = await _uow.ServiceOrderItemRepository.GetOrderItemAgreementViewsAsync(serviceOrderInfo.ServiceOrderId, serviceOrderItemIds);

                if (orderItemAgreementViews.Any())
                {
                    // A master agreement on the order takes precedence over the agreements
                    // recorded on individual items.
                    var serviceAgreementId = await _uow.ServiceOrderRepository.GetMasterAgreementIdAsync(serviceOrderInfo.ServiceOrderId);

                    List<int?> serviceAgreementIds;

                    if (!serviceAgreementId.HasValue)
                    {
                        // Without a master agreement, the distinct agreements named by the items
                        // are used and items without one are skipped.
                        serviceAgreementIds = orderItemAgreementViews.Where(item => item.ServiceAgreementId.HasValue)
                                                                     .Select(item => item.ServiceAgreementId)
                                                                     .ToList();
                    }
                    else
                    {
                        serviceAgreementIds = new List<int?>
                        {
                            serviceAgreementId
                        };
                    }

                    // With no agreement ids at all, the items keep their blank views and only the
                    // company and client fallbacks below apply.
                    if (serviceAgreementIds.IsAny())
                    {
                        var agreementServiceOrderItemViews = await _uow.ServiceAgreementItemRepository.GetAgreementServiceOrderItemViewsAsync(serviceAgreementIds);

                        // Only items returned by the agreement query are rewritten; other
                        // requested items keep their initial view. Within the first query, a null
                        // asset, product, group or level on the agreement row acts as a wildcard,
                        // and a null group or level on the item accepts any row; for example, an
                        // item with AssetId 7, ProductId 3 and no group matches a row with no
                        // asset, ProductId 3 and group 9. The first matching row in repository
                        // order wins.
                        foreach (var itemsPriceView in orderItemAgreementViews)
                        {
                            // 1. check if agreement pricing matches the item's AssetId and ProductId, or has none
                            var orderItemPricingView = agreementServiceOrderItemViews
                                            .Where(item => item.AssetId == itemsPriceView.AssetId || item.AssetId == null)
                                            .Where(item => item.ProductId == itemsPriceView.ProductId || item.ProductId == null)
                                            .Where(item => itemsPriceView.ServiceGroupId == null || item.ServiceGroupId == itemsPriceView.ServiceGroupId || item.ServiceGroupId == null)
                                            .Where(item => itemsPriceView.ServiceLevelId == null || item.ServiceLevelId == itemsPriceView.ServiceLevelId || item.ServiceLevelId == null)
                                            .Select(item => new OrderItemPricingView
                                            {
                                                AgreementServicePricingId = item.ServicePricingId,
                                                ServiceOrderItemId = itemsPriceView.ServiceOrderItemId,
                                                ContractPrice = item.ContractPrice,
                                                ListPrice = item.ListPrice,
                                                SalePrice = item.SalePrice,
                                                HourlyPrice = item.HourlyPrice
                                            })
                                            .FirstOrDefault();

                            // 2. if missing, check if agreement pricing has no AssetId nor ProductId
                            orderItemPricingView ??= agreementServiceOrderItemViews
                                            .Where(item => item.AssetId == null)
                                            .Where(item => item.ProductId == null)
                                            .Where(item => item.ServiceGroupId == null)
                                            .Where(item => item.ServiceLevelId == null)
                                            .Select(item => new OrderItemPricingView
                                            {
                                                AgreementServicePricingId = item.ServicePricingId,
                                                ServiceOrderItemId = itemsPriceView.ServiceOrderItemId,
                                                ContractPrice = item.ContractPrice,
                                                ListPrice = item.ListPrice,
                                                SalePrice = item.SalePrice,
                                                HourlyPrice = item.HourlyPrice
                                            })
                                            .FirstOrDefault();

                            // An item with no matching agreement row is reset to a blank view, so
                            // agreement prices from nowhere else can leak into it.
                            orderItemPricingViews[itemsPriceView.ServiceOrderItemId] = orderItemPricingView ?? new OrderItemPricingView { ServiceOrderItemId = itemsPriceView.ServiceOrderItemId };
                        }
                    }
                }

                var companyServicePricingId = await _uow.ServicePricingRepository.GetCompanyActualServicePricingIdAsync((ServicePricingFilter)serviceOrderInfo.ToServicePricingFilter(today));
                int? clientServicePricingId = null;

                // Client pricing is looked up only when vendor and client are different companies;
                // for an in-house order it stays null.
                if (serviceOrderInfo.VendorCompanyId != serviceOrderInfo.ClientCompanyId)
                {
                    clientServicePricingId = await _uow.ServicePricingRepository.GetClientActualServicePricingIdAsync(serviceOrderInfo.ToServicePricingFilter(today));
                }
                else
                {
                    clientServicePricingId = null;
                }

                // Only ids still null are filled, so any pricing id already on a view is kept; the
                // keys are copied first so the loop does not enumerate the dictionary it indexes
                // into.
                foreach (var orderItemId in orderItemPricingViews.Keys.ToList())
                {
                    if (orderItemPricingViews[orderItemId].ClientServicePricingId == null)
                        orderItemPricingViews[orderItemId].ClientServicePricingId = clientServicePricingId;
                    if (orderItemPricingViews[orderItemId].CompanyServicePricingId == null)
                        orderItemPricingViews[orderItemId].CompanyServicePricingId = companyServicePricingId;
                }

                // Get the Service Pricings associated with the task prices
                servicePricingIds = orderItemPricingViews.Select(item => item.Value.ServicePricingId)
                                                         .Union(orderItemPricingViews.Select(item => item.Value.ClientServicePricingId))
                                                         .Union(orderItemPricingViews.Select(item => item.Value.CompanyServicePricingId)).ToList();

                // Reached with several segment services (or one whose pricing id was null), so
                // every segment's pricing is added to the set that task prices are loaded for.
                if (segmentServiceViews != null)
                {
                    // many to many
                    // Get all the ServicePricingIds used on segment service
                    var segmentServicePricingIds = segmentServiceViews.Select(item => item.ServicePricingId).ToList();

                    servicePricingIds = servicePricingIds.Union(segmentServicePricingIds).ToList();
                }

                taskPricingViews = await _uow.ServiceTaskPriceRepository.GetTaskPricingViewsAsync(serviceTaskIds, servicePricingIds.Where(item => item.HasValue).Select(item => item.GetValueOrDefault()).ToArray());
            }
            else
            {
                // The explicit pricing id is recorded even when it turns out not to be actual, so
                // it still feeds the service-tag lookup below.
                servicePricingIds.Add(servicePricingId);

                var isServicePricingActual = await _uow.ServicePricingRepository.IsServicePricingActualAsync(servicePricingId.GetValueOrDefault(), today);

                // A pricing that is not actual today yields no task prices rather than stale ones.
                if (isServicePricingActual)
                    taskPricingViews = await _uow.ServiceTaskPriceRepository.GetTaskPricingViewsAsync(serviceTaskIds, new[] { servicePricingId.Value });
                else
                    taskPricingViews = new List<ServiceTaskPricingView>();
                // Every item's view is replaced outright, so agreement data is not used in this
                // branch; the keys are copied first because replacing values while enumerating the
                // dictionary itself would throw.
                foreach (var orderItemId in orderItemPricingViews.Keys.ToList())
                {
                    orderItemPricingViews[orderItemId] = new()
                    {
                        ServiceOrderItemId = orderItemId,
                        SelectedServicePricingId = isServicePricingActual ? servicePricingId.Value : null,
                        PricingSelected = isServicePricingActual,
                    };
                }
            }

            // Item channels are only loaded when at least one task price is priced by channel;
            // otherwise an empty list keeps the model shape the same.
            var channelViews = taskPricingViews.Any(item => item.PriceByChannel)
                                    ? await _uow.ServiceOrderItemRepository.GetOrderItemChannelsViewsAsync(serviceOrderItemIds)
                                    : new List<OrderItemChannelsView>();

            var serviceTaskPriceServiceTagViews = new List<ServiceTaskPriceServiceTagView>();
            // Service tags are taken from the vendor company's view of each asset.
            var assetServiceTagViews = await _uow.AssetRepository.GetAssetServiceTagViewListAsync(assetIds, serviceOrderInfo.VendorCompanyId);
            var hasServiceTags = assetServiceTagViews.Any(item => item.ServiceTag.IsNotNullOrWhiteSpace());
            var serviceTagNames = OrderItemTaskPricingUtil.GetServiceTagNames(assetServiceTagViews);
            // Tag-specific task prices are queried only when some asset has a non-blank tag and at
            // least one pricing id was collected.
            if (hasServiceTags && servicePricingIds.IsAny())
                serviceTaskPriceServiceTagViews = await _uow.ServiceTaskRepository.GetServiceTaskPriceServiceTagViewsAsync(servicePricingIds, serviceTagNames);

            // Check if there are prices by attribute 
            var hasPricesByAttribute = taskPricingViews.Any(item => item.PriceByAttribute);

            // Names of the attributes that the task prices depend on, so only those item
            // attributes are read.
            var attributesToQuery = OrderItemTaskPricingUtil.GetAttributeNames(taskPricingViews);

            // Item attribute values are fetched only when some task price is priced by attribute.
            var orderItemAttributesViews = hasPricesByAttribute
                                    ? await _uow.ServiceOrderItemRepository.GetOrderItemAttributesViewsAsync(serviceOrderItemIds, attributesToQuery)
                                    : new List<OrderItemAttributesView>();

            // Only attribute-priced task prices need their attribute conditions loaded.
            var serviceTaskPriceIds = taskPricingViews.Where(item => item.PriceByAttribute)
                                                        .Select(item => item.ServiceTaskPriceId).ToArray();

            var serviceTaskPricesAttributesViews = hasPricesByAttribute ?
                                    await _uow.ServiceTaskPriceAttributeRepository.GetServiceTaskPricesAttributesViewsAsync(serviceTaskPriceIds) :
                                    new List<ServiceTaskPriceAttributesView>();

            //Ignore deleted task
            var existingSoiList = await _uow.ServiceOrderItemTaskRepository.GetServiceOrderItemTaskByItemsAsync(serviceOrderItemIds, true);

            // The ids of the existing item tasks select the custom field values already stored
            // against them.
            var ssoItList = existingSoiList.Select(item => item.Id).ToArray();

            var serviceOrderItemFields = await _uow.ServiceOrderItemFieldRepository.GetServiceOrderItemFieldsByTasksAsync(ssoItList);

            // The dictionary values become the per-item pricing list, one entry per requested item
            // unless agreement views added other ids.
            var orderItemPricingViewsList = orderItemPricingViews.Select(item => item.Value).ToList();
            // Everything gathered above goes into the full model together with the current
            // employee and whether the order is still new.
            return ServiceUpdateModel.Create(asrItemViews, orderItemAttributesViews, channels, categories,
                existingSoiList, serviceOrderItemFields, channelViews, serviceTasks, serviceLevelCategoryViews, taskPricingViews, serviceTaskPricesAttributesViews, _orderContext.Employee, serviceOrderInfo.OrderStatus.IsOrderNew(), orderItemPricingViewsList, serviceTaskPriceServiceTagViews);
        }
    }
}
