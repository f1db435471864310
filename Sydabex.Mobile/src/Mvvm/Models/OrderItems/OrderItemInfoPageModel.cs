/*
 * Thin async wrappers over order-item lookups. Each method resolves its service from
 * DependencyResolver on every call and returns the awaited result unchanged. The class holds no
 * state, so the methods can be called in any order.
 */
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Views.Orders;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    public class OrderItemInfoPageModel : BaseModel
    {
        public async Task<ItemNavigationView> GetServiceOrderItemNavigationViewAsync(int serviceOrderItemId)
        {
            return await DependencyResolver.Resolve<IOrderItemService>().GetServiceOrderItemNavigationViewAsync(serviceOrderItemId);
        }

        /// <summary>
        /// Finds an item by its position number within one service order rather than by item id.
        /// </summary>
        public async Task<ServiceOrderItemNavigationView> GetServiceOrderItemNavigationViewBySequentialNumberAsync(int serviceOrderId, int sequentialNumber)
        {
            return await DependencyResolver.Resolve<IOrderItemService>().GetServiceOrderItemNavigationViewBySequentialNumberAsync(
                serviceOrderId,
                sequentialNumber);
        }

        /// <summary>
        /// Resolves IOrdersService, not IOrderItemService. The nullable return lets the service
        /// report that the search text matched no item in the order.
        /// </summary>
        public async Task<int?> GetServiceOrderItemIdAsync(int serviceOrderId, string searchText)
        {
            return await DependencyResolver.Resolve<IOrdersService>().GetServiceOrderItemIdAsync(
                serviceOrderId,
                searchText);
        }

        public async Task<ServiceOrderItemSearchView> GetServiceOrderItemSearchViewAsync(string searchText)
        {
            return await DependencyResolver.Resolve<IOrderItemService>().GetServiceOrderItemSearchViewAsync(searchText);
        }
    }
}
