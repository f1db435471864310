/*
 * Wraps one service order item's charge screens behind thin async calls. Each method resolves its
 * service or repository from DependencyResolver at call time, forwards one call and awaits it, so
 * no service is cached. The three list and summary reads key on ServiecOrderItemId, so it must be
 * set before they are called. The task and override methods take their ids as arguments and ignore
 * that property.
 */
using Sydabex.Core.DataTransfer.ServiceOrderItems.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Data.Repositories.Interfaces.Orders;
using Sydabex.Data.Views.OrderItems;
using Sydabex.Data.Views.OrderItems.OrderItemTasks;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Services.Services.Orders.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems
{
    public sealed class ChargesModel
    {
        /// <summary>
        /// Item id used by GetOrderItemChargesView, GetHourlyTaskPricingViewsAsync and
        /// GetServiceOrderItemStatusHistoryViewsAsync; while it is unset it stays 0 and those calls
        /// query with 0.
        /// </summary>
        public int ServiecOrderItemId { get; set; }

        public async Task<OrderItemChargesView> GetOrderItemChargesView()
        {
            return await DependencyResolver.Resolve<IOrderItemService>().GetOrderItemChargesView(ServiecOrderItemId);
        }

        public async Task<List<OrderItemTaskPricingDTO>> GetHourlyTaskPricingViewsAsync()
        {
            return await DependencyResolver.Resolve<IOrderItemTaskService>().GetHourlyTaskPricingViewsAsync(ServiecOrderItemId);
        }

        public async Task<List<ServiceOrderItemStatusHistoryView>> GetServiceOrderItemStatusHistoryViewsAsync()
        {
            return await DependencyResolver.Resolve<IServiceOrderItemStatusHistoryRepository>().GetServiceOrderItemStatusHistoryViewsAsync(ServiecOrderItemId);
        }

        /// <summary>
        /// Passes the task id and nullable minutes straight to the task service; a null value is
        /// forwarded as null.
        /// </summary>
        public async Task UpdateTimeSpentAsync(int serviceOrderItemTaskId, decimal? timeSpentInMinutes)
        {
            await DependencyResolver.Resolve<IOrderItemTaskService>().UpdateTimeSpentAsync(serviceOrderItemTaskId, timeSpentInMinutes);
        }

        public async Task<OrderItemTaskChargeView> GetOrderItemTaskChargeViewAsync(int serviceOrderItemTaskId)
        {
            return await DependencyResolver.Resolve<IOrderItemTaskService>().GetOrderItemTaskChargeViewAsync(serviceOrderItemTaskId);
        }

        public async Task OverrideServiceTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            await DependencyResolver.Resolve<IOrderItemService>().OverrideServiceTotalAsync(serviceOrderItemId, price, @override);
        }

        public async Task OverridePartsTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            await DependencyResolver.Resolve<IOrderItemService>().OverridePartsTotalAsync(serviceOrderItemId, price, @override);
        }

        public async Task OverrideRepairsTotalAsync(int serviceOrderItemId, decimal? price, bool @override)
        {
            await DependencyResolver.Resolve<IOrderItemService>().OverrideRepairsTotalAsync(serviceOrderItemId, price, @override);
        }
    }
}
