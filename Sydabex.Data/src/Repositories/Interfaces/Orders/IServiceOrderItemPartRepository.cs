/*
 * Extends the ServiceOrderItemPart repository with part views at order level and at item level,
 * plus an entity query by order. ServiceOrderItemPartView and ServiceOrderPartView exist both in
 * Core.Lib.Models.Parts and in Data.Views.Orders. Because both namespaces are imported, the
 * aliases below make the bare names mean the Data.Views types, and the Core.Lib types are written
 * out in full.
 */
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Data.Persistence.BaseRepository;
using Sydabex.Data.Views.Orders.ItemParts;
using Sydabex.Data.Views.Orders.OrderParts;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceOrderItemPartView = Sydabex.Data.Views.Orders.ItemParts.ServiceOrderItemPartView;
using ServiceOrderPartView = Sydabex.Data.Views.Orders.OrderParts.ServiceOrderPartView;

namespace Sydabex.Data.Repositories.Interfaces.Orders;

public interface IServiceOrderItemPartRepository : IRepository<ServiceOrderItemPart>
{
    /// <summary>
    /// Delivery views come from two methods with the same signature and return type, one named for
    /// the order and one for items.
    /// </summary>
    Task<List<ServiceOrderItemPartDeliveryView>> GetOrderPartDeliveryViewsAsync(int serviceOrderId);
    Task<List<Sydabex.Core.Lib.Models.Parts.ServiceOrderPartView>> GetServiceOrderPartViewsByOrderAsync(int serviceOrderId);
    Task<List<ServiceOrderItemPartDeliveryView>> GetItemPartDeliveryViewsAsync(int serviceOrderId);
    /// <summary>
    /// Takes an array of item ids and returns the Core.Lib ServiceOrderItemPartView, not the
    /// aliased Data.Views type that GetOrderItemPartViewsAsync returns.
    /// </summary>
    Task<List<Sydabex.Core.Lib.Models.Parts.ServiceOrderItemPartView>> GetServiceOrderItemPartViewsByItemsAsync(int[] serviceOrderItemIds);
    Task<List<ServiceOrderItemPartView>> GetOrderItemPartViewsAsync(int serviceOrderItemId);
    Task<List<ServiceOrderPartView>> GetServiceOrderPartViewsAsync(int serviceOrderId);
    /// <summary>
    /// serviceOrderItemId defaults to null, so a call with only the order id compiles; an item id
    /// may also be given.
    /// </summary>
    Task<List<ServiceOrderItemPart>> GetByOrderIdAsync(int serviceOrderId, int? serviceOrderItemId = null);
}
