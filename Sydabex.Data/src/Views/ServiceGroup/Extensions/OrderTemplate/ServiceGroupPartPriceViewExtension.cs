/*
 * Splits service group part prices into new order parts to insert and existing order parts to
 * update, matching on product id. An empty input gives an empty result, and when the order has no
 * parts every view becomes a new part.
 */
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models;
using Sydabex.Data.Views.ServiceGroupPart;
using Sydabex.Entities.Orders;
using System.Collections.Generic;
using System.Linq;

namespace Sydabex.Data.Views.ServiceGroup.Extensions.OrderTemplate
{
    public static class ServiceGroupPartPriceViewExtension
    {
        public static UpsertResult<ServiceOrderItemPart> UpsertOrderParts(
            this IEnumerable<ServiceGroupPartPriceView> serviceGroupPartPriceViews,
            ICollection<ServiceOrderItemPart> orderItemParts,
            int orderId,
            int? orderItemId = null,
            decimal? partsDiscount = null)
        {
            // Reuses the array when given one, otherwise materializes once so the sequence is not
            // enumerated twice.
            var enumerable = serviceGroupPartPriceViews as ServiceGroupPartPriceView[] ??
                             serviceGroupPartPriceViews.ToArray();

            if (enumerable.Empty())
            {
                return UpsertResult<ServiceOrderItemPart>.Empty();
            }

            if (orderItemParts.Empty())
            {
                return UpsertResult<ServiceOrderItemPart>
                    .CreateNew(enumerable
                        .ToServiceOrderItemParts(orderId, orderItemId, partsDiscount));
            }

            var insertParts = new List<ServiceOrderItemPart>();
            var updateParts = new List<ServiceOrderItemPart>();

            foreach (var groupPartPriceView in enumerable)
            {
                // Linear search for each view; the first part with the same ProductId wins, so
                // duplicate product ids in the order only ever match the first.
                var existingPart = orderItemParts
                    .FirstOrDefault(item => item.ProductId == groupPartPriceView.ProductId);

                if (existingPart != null)
                {
                    // The existing entity is listed unchanged; no price, quantity or discount from
                    // the view is copied onto it here.
                    updateParts.Add(existingPart);
                    continue;
                }

                insertParts.Add(groupPartPriceView.CreateServiceOrderPart(orderId,
                    orderItemId,
                    partsDiscount));
            }

            return UpsertResult<ServiceOrderItemPart>.Create(insertParts, updateParts);
        }
    }
}
