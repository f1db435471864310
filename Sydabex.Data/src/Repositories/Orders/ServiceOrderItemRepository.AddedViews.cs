/*
 * Reads, without change tracking, the display part number and asset identifiers of a set of
 * service order items, joining each item's asset product to product parts of one company.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Sydabex.Data.Views.Orders;
using Sydabex.Entities.Products;

namespace Sydabex.Data.Repositories.Orders
{
    internal sealed partial class ServiceOrderItemRepository
    {
        /// <summary>
        /// Asset identity of the given items, scoped by the company through its product part.
        /// </summary>
        public Task<List<ServiceOrderItemAddedView>> GetServiceOrderItemAddedViewsAsync(int companyId, int[] serviceOrderItemIds)
        {
            // This is an inner join, so an item whose product has no part for companyId is
            // dropped, and a product with two such parts yields two views. An empty id array gives
            // an empty list.
            return (from item in Source.AsNoTracking()
                    join productPart in _context.Set<ProductPart>() on item.AssetServiceRecord.Asset.ProductId equals productPart.ProductId
                    where serviceOrderItemIds.Contains(item.Id) && productPart.CompanyId == companyId
                    select new ServiceOrderItemAddedView
                    {
                        DisplayPartNumber = productPart.DisplayPartNumber,
                        SerialNumber = item.AssetServiceRecord.Asset.SerialNumber,
                        AssetTag = item.AssetServiceRecord.Asset.AssetTag,
                        EquipmentId = item.AssetServiceRecord.Asset.EquipmentId
                    }).ToListAsync();
        }
    }
}
