/*
 * Backs the screen that changes a service order item's service level and options. The read methods
 * fetch the item's level information, its service groups sorted by name, its selected option ids,
 * and price lists for levels and for options. UpdateServiceLevelAsync writes the choice in three
 * awaited steps: it asks the common order service whether the level may change, sends an update
 * descriptor for this one item, and then reapplies the order template for the chosen group. Every
 * method resolves its services anew, so the model keeps nothing between calls.
 */
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Levels;
using Sydabex.Data.Views.ServiceGroups;
using Sydabex.Services.Descriptors.Levels;
using Sydabex.Services.Services.Commons.Interfaces;
using Sydabex.Services.Services.Levels.Interfaces;
using Sydabex.Services.Services.Levels.Interfaces.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;
using Sydabex.Services.Views;
using ServiceOrderCommon.Service.Services.ServiceOrders.Descriptors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.Measurements
{
    public class ChangeServiceLevelModel : BaseModel
    {
        public async Task UpdateServiceLevelAsync(int serviceOrderItemId, int serviceOrderId, int? serviceLevelId, bool applyToAllUnassigned, int serviceGroupId, int? asFoundStandardGroupId, int? asLeftStandardGroupId, int? servicePricingId, int[] selectedOptionIds)
        {
            //Services
            var commonServiceOrderService = DependencyResolver.Resolve<ServiceOrderCommon.Service.Services.ServiceOrders.Interfaces.IServiceOrderService>();
            var serviceOrderTemplateService = DependencyResolver.Resolve<IServiceOrderTemplateService>();

            // serviceLevelId.Value throws InvalidOperationException when serviceLevelId is null,
            // so a level must be chosen before calling even though the descriptor field accepts
            // null. Any result of this check is discarded, so it can only stop the update by
            // throwing.
            await commonServiceOrderService.CanUpdateServiceLevelAsync(serviceOrderItemId, serviceLevelId.Value);

            // ClientNotes is fixed to null and ForceNotes to false. ServiceOrderItemIds wraps the
            // single item in an array, and ApplyToAllUnassigned is passed through unchanged.
            var descriptor = new UpdateServiceLevelDescriptor()
            {
                ApplyToAllUnassigned = applyToAllUnassigned,
                AsFoundStandardGroupId = asFoundStandardGroupId,
                AsLeftStandardGroupId = asLeftStandardGroupId,
                ClientNotes = null,
                ForceNotes = false,
                ServiceGroupId = serviceGroupId,
                ServiceLevelId = serviceLevelId,
                ServiceOptionIds = selectedOptionIds,
                ServiceOrderItemIds = new int[] { serviceOrderItemId },
                ServicePricingId = servicePricingId

            };

            await commonServiceOrderService.UpdateServiceLevelAsync(descriptor);

            // Runs only after the level update has completed. DateTime.Now is local device time,
            // not UTC.
            await serviceOrderTemplateService.ApplyTemplateAsync(serviceOrderId, serviceGroupId, DateTime.Now);
        }

        public async Task<int[]> GetServiceOptionIdsAsync(int serviceOrderItemId)
        {
            var orderItemTaskService = DependencyResolver.Resolve<IOrderItemTaskService>();
            return await orderItemTaskService.GetServiceOptionIdsAsync(serviceOrderItemId);
        }

        public async Task<ServiceLevelInformationView> GetServiceLevelInformationViewAsync(int serviceOrderItemId)
        {
            var itemService = DependencyResolver.Resolve<IOrderItemService>();
            return await itemService.GetServiceLevelInformationViewAsync(serviceOrderItemId);
        }

        public async Task<List<ServiceGroupView>> GetServiceGroupsAsync(int serviceOrderItemId)
        {
            // The group lookup takes the whole level information view rather than the item id, so
            // that view is fetched first.
            var itemInfoView = await GetServiceLevelInformationViewAsync(serviceOrderItemId);     

            var groups = await DependencyResolver.Resolve<IServiceGroupService>().GetServiceGroupViewsByCategoryAsync(itemInfoView);

            // Sorts by ServiceGroupName with the default culture-sensitive string comparison
            // before returning a new list.
            return groups.OrderBy(item => item.ServiceGroupName).ToList();
        }
        /// <summary>
        /// Levels are priced within serviceGroupId, while GetServiceOptionsAsync below prices
        /// options within a serviceLevelId. The two methods otherwise share the same company,
        /// currency and pricing inputs, and a null servicePricingId is passed on as null.
        /// </summary>
        public async Task<List<ServiceTaskPriceInfo>> GetServiceLevelsAsync(int serviceOrderItemId, int categoryId, int serviceGroupId, int clientCompanyId, int providerCompanyId, int? servicePricingId, int currencyId)
        {
            //Services
            var serviceTaskPriceService = DependencyResolver.Resolve<IServiceTaskPriceService>();

            var descriptor = new GetServiceTaskPricesForLevelsDescriptor()
            {
                ServiceOrderItemId = serviceOrderItemId,
                CategoryId = categoryId,
                ClientCompanyId = clientCompanyId,
                CurrencyId = currencyId,
                ProviderCompanyId = providerCompanyId,
                ServiceGroupId = serviceGroupId,
                ServicePricingId = servicePricingId
            };

            return await serviceTaskPriceService.GetServiceTaskPricesForLevelsAsync(descriptor);
        }

        /// <summary>
        /// Takes serviceLevelId as a plain int, so it needs a level already chosen, typically one
        /// of those returned by GetServiceLevelsAsync.
        /// </summary>
        public async Task<List<ServiceTaskPriceInfo>> GetServiceOptionsAsync(int serviceOrderItemId, int categoryId, int serviceLevelId, int clientCompanyId, int providerCompanyId, int? servicePricingId, int currencyId)
        {
            //Services
            var serviceTaskPriceService = DependencyResolver.Resolve<IServiceTaskPriceService>();

            var descriptor = new GetServiceTaskPricesForOptionsDescriptor()
            {
                ServiceOrderItemId = serviceOrderItemId,
                CategoryId = categoryId,
                ClientCompanyId = clientCompanyId,
                CurrencyId = currencyId,
                ProviderCompanyId = providerCompanyId,
                ServiceLevelId = serviceLevelId,
                ServicePricingId = servicePricingId
            };

            return await serviceTaskPriceService.GetServiceTaskPricesForOptionsAsync(descriptor);
        }
    }
}
