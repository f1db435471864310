/*
 * Loads and deletes the parts and labor lines of the item set in ServiceOrderItemId, and totals
 * them. InitializeData fills ServiceOrderId from the item, so it must be awaited before
 * ServiceOrderId is read. The totals work on whatever lines the caller passes and call no service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.DataModels;
using Sydabex.Services.Services.OrderItemPart.Interfaces;
using Sydabex.Services.Services.Orders.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems.OrderItemParts
{
    /// <summary>
    /// Parts and labor lines of one service order item.
    /// </summary>
    public class PartsLaborModel : BaseModel
    {
        public int ServiceOrderItemId { get; set; }

        public int ServiceOrderId { get; set; }

        public async Task InitializeData()
        {
            ServiceOrderId = await DependencyResolver.Resolve<IOrderItemService>().GetServiceOrderIdAsync(ServiceOrderItemId);
        }

        public async Task<List<ServiceOrderItemPartDataModel>> GetServiceOrderItemPartViewsAsync()
        {
            var views = await DependencyResolver.Resolve<IServiceOrderItemPartService>().GetOrderItemPartViewsAsync(ServiceOrderItemId);
            // The views are mapped into the mobile data models that the totals below work on.
            return SydabexMapper.Map<List<ServiceOrderItemPartDataModel>>(views);
        }

        public async Task DeleteOrderItemPartAsync(int serviceOrderItemPartId)
        {
            await DependencyResolver.Resolve<IServiceOrderItemPartService>().DeleteServiceOrderItemPartAsync(serviceOrderItemPartId);
        }

        /// <summary>
        /// A null sequence gives null, and an empty one gives 0.
        /// </summary>
        public decimal? RecalculateOrderItemPartsTotal(IEnumerable<ServiceOrderItemPartDataModel> parts)
        {
            return parts?.Sum(item => item.TotalPrice);
        }

        public decimal? RecalculateOrderItemPartsTotalDelivery(IEnumerable<ServiceOrderItemPartDataModel> parts)
        {
            // A missing delivery charge counts as 0, so charges of 5, none and 2.5 sum to 7.5.
            return parts?.Sum(item => item.DeliveryCharge.GetValueOrDefault());
        }
    }
}
