/*
 * Maps the popup's view to an add or update descriptor with SydabexMapper and hands it to the item
 * part service. The price recalculation only computes over the view's fields and saves nothing.
 */
using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Services.Descriptors.OrderItemPart;
using Sydabex.Services.Services.OrderItemPart.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.OrderItems.OrderItemParts
{
    /// <summary>
    /// Saves the part or labor line edited in the item part popup.
    /// </summary>
    public class OrderItemPartPopupModel : BaseModel
    {
        /// <summary>
        /// Which fields reach the service depends on the mapper's configuration for the view.
        /// </summary>
        public async Task AddOrderItemPartAsync(ServiceOrderItemPartPopupView view)
        {
            var addModel = SydabexMapper.Map<AddOrderItemPartDescriptor>(view);
            await DependencyResolver.Resolve<IServiceOrderItemPartService>().AddServiceOrderItemPartAsync(addModel);
        }

        public async Task UpdateOrderItemPartAsync(ServiceOrderItemPartPopupView view)
        {
            var updateModel = SydabexMapper.Map<UpdateOrderItemPartDescriptor>(view);
            await DependencyResolver.Resolve<IServiceOrderItemPartService>().UpdateServiceOrderItemPartAsync(updateModel);
        }

        /// <summary>
        /// The result comes from the view's current fields and isn't written back to the view, so
        /// callers store it themselves.
        /// </summary>
        public decimal RecalculateTotalPrice(ServiceOrderItemPartPopupView view)
        {
            return PriceUtil.PartCalculation.CalculatePrice(view.Quantity, view.TotalDiscount, view.Price,
                view.DeliveryCharge, view.TimeSpentInMinutes, view.IsHourlyPricing);
        }
    }
}
