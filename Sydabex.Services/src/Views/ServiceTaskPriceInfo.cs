/*
 * Builds flat price records for service tasks, either for an option or for a level. Each factory
 * copies the task's fields and then, unless pricing is hidden, asks
 * OrderItemTaskPricingUtil.FindPriceInGroup for a matching entry in the pricing list. When pricing
 * is hidden or no entry is found, the record keeps its task data with Price null and IsHourly
 * false. Only option records can have their price scaled by channel count and report whether the
 * price entry names an attribute.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.OrderItems;
using Sydabex.Core.Lib.Models.ServiceTasks;
using Sydabex.Core.Lib.Models.Services;
using Sydabex.Core.Lib.Utils;
using System.Collections.Generic;

namespace Sydabex.Services.Views
{
    public class ServiceTaskPriceInfo
    {
        public int ServiceTaskId { get; set; }
        public int ServiceGroupId { get; set; }
        public int? ServiceOptionId { get; set; }
        public string ServiceOptionName { get; set; }
        public int ServiceLevelId { get; set; }
        public string ServiceLevelName { get; set; }
        public ServiceTaskAvailability Availability { get; set; }
        public ServiceSystemMode OptionSystemMode { get; set; }
        public int OptionDisplayOrder { get; set; }
        public string TextValue { get; set; }
        public bool IsHourly { get; set; }
        public bool PriceByAttribute { get; set; }
        public decimal? Price { get; set; }
        /// <summary>
        /// This is set only by CreateForOption. Level records leave it false.
        /// </summary>
        public bool PriceAttributeNamePresent { get; set; }
        
        /// <summary>
        /// Builds the record for one option of a task. The lookup honours the task's category
        /// pricing using categoryId and parentCategoryId.
        /// </summary>
        public static ServiceTaskPriceInfo CreateForOption(ServiceTaskView task, List<ServiceTaskPricingView> prices, OrderItemChannelsView channelsView, int categoryId, int? parentCategoryId, bool hidePricing)
        {
            var result = new ServiceTaskPriceInfo
            {
                ServiceTaskId = task.ServiceTaskId,
                ServiceLevelId = task.ServiceLevelId,
                ServiceLevelName = task.ServiceLevelName,
                ServiceOptionId = task.ServiceOptionId,
                ServiceOptionName = task.ServiceOptionName,
                TextValue = task.TextValue,
                Availability = task.Availability,
                PriceByAttribute = task.PriceByAttribute
            };

            // This passes false where CreateForLevel passes true. When hidePricing is set the
            // lookup is skipped entirely, so the early return below hands back task data only.
            var priceModel = hidePricing ? null : OrderItemTaskPricingUtil.FindPriceInGroup(prices, task.ServiceTaskId, false, task.PriceByCategory, categoryId, parentCategoryId);

            if (priceModel == null)
                return result;

            var price = priceModel.Price;

            // Channel scaling applies only to tasks priced by channel and not by attribute. The
            // price is passed by ref so the util can overwrite it using the channel counts in
            // channelsView. An attribute-priced task keeps the raw entry price.
            if (task.PriceByChannel && !task.PriceByAttribute)
            {
                OrderItemTaskPricingUtil.CalculateTaskPriceWithChannelsCount(channelsView, ref price);
            }

            // This is true when the matched price entry carries a non-blank attribute name.
            result.PriceAttributeNamePresent = priceModel.AttributeName.IsNotNullOrWhiteSpace();
            result.Price = price;
            result.IsHourly = priceModel.IsHourly;
            
            return result;
        }

        /// <summary>
        /// Builds the record for a service level from its default task. It leaves the option fields
        /// and PriceByAttribute unset and never applies channel scaling.
        /// </summary>
        public static ServiceTaskPriceInfo CreateForLevel(ServiceTaskView defaultTask, List<ServiceTaskPricingView> prices, int categoryId, int? parentCategoryId, bool hidePricing)
        {
            var result = new ServiceTaskPriceInfo
            {
                ServiceTaskId = defaultTask.ServiceTaskId,
                ServiceLevelId = defaultTask.ServiceLevelId,
                ServiceLevelName = defaultTask.ServiceLevelName,
                TextValue = defaultTask.TextValue,
                Availability = defaultTask.Availability
            };

            var priceModel = hidePricing ? null : OrderItemTaskPricingUtil.FindPriceInGroup(prices, defaultTask.ServiceTaskId, true, defaultTask.PriceByCategory, categoryId, parentCategoryId);

            if (priceModel == null)
                return result;
            
            result.Price = priceModel.Price;
            result.IsHourly = priceModel.IsHourly;

            return result;
        }
    }
}
