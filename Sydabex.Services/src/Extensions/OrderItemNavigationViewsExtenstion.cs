/*
 * Fetches an order item navigation view by its 1-based sequential number.
 */
using System.Collections.Generic;
using Sydabex.Core.Exceptions;
using Sydabex.Data.Views.Orders.Items;
using Sydabex.Localization.Properties;

namespace Sydabex.Services.Extensions
{
    public static class OrderItemNavigationViewsExtenstion
    {
        public static ServiceOrderItemNavigationView GetViewBySequentialNumber(
            this List<ServiceOrderItemNavigationView> serviceOrderItemNavigationViews, int sequentialNumber)
        {
            // Number 1 maps to index 0; a number of 0, a negative number or anything above Count
            // raises a BusinessException instead of an index error.
            var index = sequentialNumber - 1;
            if (index < 0 || index >= serviceOrderItemNavigationViews.Count)
            {
                throw new BusinessException(Resources.Sydabex_ServiceOrder_ServiceOrderItemNotFound);
            }

            return serviceOrderItemNavigationViews[index];
        }
    }
}
