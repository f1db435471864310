/*
 * Adds to the shared int-keyed repository for ServiceOrderItemPart four view queries. One is a
 * batch query over item ids, and three are keyed by a single service order id.
 */
using Sydabex.Core.Lib.Models.Parts;
using ServiceOrderCommon.Domain.Models.Orders;
using ServiceOrderCommon.Storage.Repositories.Base.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ServiceOrderCommon.Storage.Repositories.Orders.Interfaces
{
    public interface IServiceOrderItemPartRepository : IBaseOrderRepository<ServiceOrderItemPart>
    {
        Task<List<ServiceOrderItemPartView>> GetServiceOrderItemPartViewsByItemAsync(int[] serviceOrderItemIds);

        Task<List<ServiceOrderPartView>> GetServiceOrderPartViewsByOrderAsync(int serviceOrderId);

        /// <summary>
        /// This member and the next share one signature and one return type, so the compiler cannot
        /// catch a call to the wrong one.
        /// </summary>
        Task<List<ServiceOrderItemPartDeliveryView>> GetItemPartDeliveryViewsAsync(int serviceOrderId);

        Task<List<ServiceOrderItemPartDeliveryView>> GetOrderPartDeliveryViewsAsync(int serviceOrderId);
    }
}
