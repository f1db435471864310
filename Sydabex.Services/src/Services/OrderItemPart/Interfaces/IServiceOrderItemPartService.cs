/*
 * Maintains parts on service order items: it adds, updates and deletes parts by descriptor or id
 * and lists an item's part views.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Services.Descriptors.OrderItemPart;
using Sydabex.Services.Descriptors.Orders.OrderParts;

namespace Sydabex.Services.Services.OrderItemPart.Interfaces
{
    public interface IServiceOrderItemPartService
    {
        Task UpdateServiceOrderItemPartAsync(UpdateOrderItemPartDescriptor descriptor);

        Task DeleteServiceOrderItemPartAsync(int serviceOrderItemPartId);

        Task AddServiceOrderItemPartAsync(AddOrderItemPartDescriptor descriptor);

        Task<List<ServiceOrderItemPartView>> GetOrderItemPartViewsAsync(int serviceOrderItemId);

        /// <summary>
        /// Takes an AddOrderPartDescriptor from the order parts namespace, whereas
        /// AddServiceOrderItemPartAsync takes an item part descriptor.
        /// </summary>
        Task AddServiceOrderPartAsync(AddOrderPartDescriptor descriptor);
    }

}
