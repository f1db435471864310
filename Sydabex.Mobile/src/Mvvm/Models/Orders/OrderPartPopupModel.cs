using System.Threading.Tasks;
using Sydabex.Core.DependencyInjection;
using Sydabex.Core.Helpers;
using Sydabex.Mobile.Mvvm.DataModels.OrderParts;
using Sydabex.Services.Descriptors.OrderItemPart;
using Sydabex.Services.Descriptors.Orders.OrderParts;
using Sydabex.Services.Services.OrderItemPart.Interfaces;

namespace Sydabex.Mobile.Mvvm.Models.Orders
{
    /// <summary>
    /// Sends part edits and additions to the item-part service; it keeps no state of its own.
    /// </summary>
    public class OrderPartPopupModel : BaseModel
    {
        /// <summary>
        /// Update given order part 
        /// </summary>
        public async Task UpdateOrderPartAsync(OrderPartEditDataModel model)
        {
            var itemPartService = DependencyResolver.Resolve<IServiceOrderItemPartService>();
            // The edit data model is mapped to a service descriptor; the mapping rules live in the
            // SydabexMapper configuration.
            var updateModel = SydabexMapper.Map<UpdateOrderItemPartDescriptor>(model);
            await itemPartService.UpdateServiceOrderItemPartAsync(updateModel);
        }

        /// <summary>
        /// Add new order Part to given service order
        /// </summary>
        public async Task AddOrderPartAsync(OrderPartEditDataModel model)
        {
            var itemPartService = DependencyResolver.Resolve<IServiceOrderItemPartService>();
            var addModel = SydabexMapper.Map<AddOrderPartDescriptor>(model);
            await itemPartService.AddServiceOrderPartAsync(addModel);
        }
    }
}
