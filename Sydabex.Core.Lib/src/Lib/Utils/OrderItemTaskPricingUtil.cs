using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.ServiceTaskPrices;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Lib.PriceUtils;
using Sydabex.Core.Shared.Models.Assets;

namespace Sydabex.Core.Lib.Utils
{
    public static class OrderItemTaskPricingUtil
    {
        /// <summary>
        /// The price of the task. A level price is one without a service option. Priced by
        /// category, the item's category wins over its parent category, which wins over a price
        /// for no category; otherwise only a price for no category applies. A client price wins
        /// over a general one. Null when nothing matches.
        /// </summary>
        public static ServiceTaskPricingView FindPriceInGroup(this List<ServiceTaskPricingView> prices, int serviceTaskId, bool isLevelPrice, bool priceByCategory, int categoryId, int? parentCategoryId)
        {
            var taskPrices = prices
                .Where(item => item.ServiceTaskId == serviceTaskId)
                .Where(item => !isLevelPrice || item.ServiceOptionId == null)
                .OrderByDescending(item => item.IsClient)
                .ToList();

            if (priceByCategory)
            {
                return taskPrices.FirstOrDefault(item => item.CategoryId == categoryId)
                       ?? (parentCategoryId.HasValue ? taskPrices.FirstOrDefault(item => item.CategoryId == parentCategoryId) : null)
                       ?? taskPrices.FirstOrDefault(item => item.CategoryId == null);
            }

            return taskPrices.FirstOrDefault(item => item.CategoryId == null);
        }

        /// <summary>
        /// Multiplies the price by the item's channel count: the asset's count, or the product's
        /// when the asset has none, or else the number of the asset's input channels when the view
        /// holds its channel rows. Without a price or a count the price is left as it is.
        /// </summary>
        public static void CalculateTaskPriceWithChannelsCount(OrderItemChannelsView channelsView, ref decimal? price)
        {
            if (channelsView == null || !price.HasValue)
            {
                return;
            }

            var channelsCount = channelsView.AssetChannelsCount.ParseChannelCount() ?? channelsView.ProductChannelsCount.ParseChannelCount() ?? channelsView.InputChannels?.Count;
            if (channelsCount.HasValue)
            {
                price = price.Value * channelsCount.Value;
            }
        }

        /// <summary>
        /// Adjusts a task's price for the item: a task priced by attribute takes the price set for
        /// the item's attribute value when there is one; otherwise a task priced by channel is
        /// multiplied by the item's channel count.
        /// </summary>
        public static void CalculateTaskPrice(this OrderItemChannelsView channelsView, AttributePricingModel attributePricingModel, bool priceByChannel, bool priceByAttribute, ref decimal? price)
        {
            if (priceByAttribute)
            {
                price = attributePricingModel?.Price ?? price;
            }
            else if (priceByChannel)
            {
                CalculateTaskPriceWithChannelsCount(channelsView, ref price);
            }
        }

        public static bool IsHourlyPricingEnabled(this ServiceTaskPricingView taskPricingView)
        {
            return taskPricingView.IsHourly;
        }

        /// <summary>
        /// Splits a task's price by its availability: the price and the hourly flag are kept, and
        /// every task but an unavailable or unselected one is charged. An hourly task is charged
        /// only once its time is spent, so it starts without a charge.
        /// </summary>
        public static void GetPrice(this ServiceTaskAvailability availability, decimal? price, bool isHourly, out decimal? newPrice, out bool newIsHourly, out decimal? newServiceCharge)
        {
            newPrice = price;
            newIsHourly = isHourly;
            newServiceCharge = availability == ServiceTaskAvailability.None || availability == ServiceTaskAvailability.Unselected
                ? null
                : PriceUtil.OrderItemServiceTask.CalculateServiceCharge(isHourly, null, price);
        }

        /// <summary>
        /// The distinct non-blank service tags of the assets.
        /// </summary>
        public static string[] GetServiceTagNames(List<AssetServiceTagView> assetServiceTagViews)
        {
            return assetServiceTagViews
                .Where(item => item.ServiceTag.IsNotNullOrWhiteSpace())
                .Select(item => item.ServiceTag)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// The distinct non-blank attribute names the task prices are priced by.
        /// </summary>
        public static string[] GetAttributeNames(List<ServiceTaskPricingView> taskPricingViews)
        {
            return taskPricingViews
                .Where(item => item.AttributeName.IsNotNullOrWhiteSpace())
                .Select(item => item.AttributeName)
                .Distinct()
                .ToArray();
        }
    }
}
