/*
 * Builds price rows for an order item's tasks, either for the options of one service level or for
 * the levels of one service group. Each method loads the tasks, those tasks' prices under one
 * service pricing, the parent of the item's category and whether pricing is hidden for the current
 * company, then passes each task with these lookups to a ServiceTaskPriceInfo factory. Only the
 * option path also loads the order item's channels. The repository calls are awaited one after
 * another on the same unit of work, and the result keeps the order and count of the task list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Interfaces;
using Sydabex.Data.Persistence.Uow;
using Sydabex.Services.Descriptors.Levels;
using Sydabex.Services.Services.Levels.Interfaces;
using Sydabex.Services.Views;

namespace Sydabex.Services.Services.Levels
{
    /// <summary>
    /// Service levels and options of an order item with the prices of the given pricing.
    /// </summary>
    internal sealed class ServiceTaskPriceService : IServiceTaskPriceService
    {
        private readonly ISydabexContext _sydabexContext;
        private readonly IUnitOfWork _uow;

        public ServiceTaskPriceService(ISydabexContext sydabexContext, IUnitOfWork uow)
        {
            _sydabexContext = sydabexContext;
            _uow = uow;
        }

        public async Task<List<ServiceTaskPriceInfo>> GetServiceTaskPricesForOptionsAsync(GetServiceTaskPricesForOptionsDescriptor descriptor)
        {
            var tasks = await _uow.ServiceTaskRepository.GetOptionsServiceTaskViewsAsync(descriptor.ServiceLevelId, descriptor.ProviderCompanyId, descriptor.ClientCompanyId);
            var prices = await _uow.ServiceTaskPriceRepository.GetServiceTaskPricingViewsForOptionsAsync(descriptor.ServiceLevelId, descriptor.ServicePricingId);
            var channelsView = await _uow.ServiceOrderItemRepository.GetOrderItemChannelsViewAsync(descriptor.ServiceOrderItemId);
            var parentCategoryId = await _uow.CategoryRepository.GetParentCategoryIdAsync(descriptor.CategoryId);
            // Hiding depends on both the order item and the company held by the current context,
            // not on the provider or client ids in the descriptor.
            var hidePricing = await _uow.ServiceOrderItemRepository.IsPricingHiddenToClientAsync(descriptor.ServiceOrderItemId, _sydabexContext.CompanyId);

            // Every task is given the full price list and the shared lookups, and the factory
            // picks out what applies to that task; an empty task list gives an empty result.
            return tasks.Select(task => ServiceTaskPriceInfo.CreateForOption(task, prices, channelsView, descriptor.CategoryId, parentCategoryId, hidePricing)).ToList();
        }

        public async Task<List<ServiceTaskPriceInfo>> GetServiceTaskPricesForLevelsAsync(GetServiceTaskPricesForLevelsDescriptor descriptor)
        {
            var tasks = await _uow.ServiceTaskRepository.GetLevelServiceTaskViewsAsync(descriptor.ServiceGroupId, descriptor.ProviderCompanyId, descriptor.ClientCompanyId);
            var prices = await _uow.ServiceTaskPriceRepository.GetServiceTaskPricingViewsForLevelsAsync(descriptor.ServiceGroupId, descriptor.ServicePricingId);
            var parentCategoryId = await _uow.CategoryRepository.GetParentCategoryIdAsync(descriptor.CategoryId);
            var hidePricing = await _uow.ServiceOrderItemRepository.IsPricingHiddenToClientAsync(descriptor.ServiceOrderItemId, _sydabexContext.CompanyId);

            // Same shape as the option path, but without channels, since CreateForLevel takes
            // none.
            return tasks.Select(task => ServiceTaskPriceInfo.CreateForLevel(task, prices, descriptor.CategoryId, parentCategoryId, hidePricing)).ToList();
        }
    }
}
