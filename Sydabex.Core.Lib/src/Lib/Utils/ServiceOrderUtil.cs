using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Lib.Models.CheckList;
using Sydabex.Core.Lib.Models.Parts;
using Sydabex.Core.Lib.PriceUtils;

namespace Sydabex.Core.Lib.Utils
{
    public static class ServiceOrderUtil
    {
        private const decimal PercentDivisor = 100m;

        /// <summary>
        /// The order number as shown: the vendor company id and the order number, e.g. "12-1001",
        /// so equal numbers of different companies stay distinct.
        /// </summary>
        public static string ServiceOrderFullNumber(this int vendorCompanyId, int serviceOrderNumber)
        {
            return $"{vendorCompanyId}-{serviceOrderNumber}";
        }

        /// <summary>
        /// The item number as shown: the order's full number and the item number, e.g. "12-1001-3".
        /// </summary>
        public static string ServiceOrderItemFullNumber(string customOrderNumber, int orderItemNumber)
        {
            return $"{customOrderNumber}-{orderItemNumber}";
        }

        /// <summary>
        /// The same item number for an item number that may be missing; without one it is the
        /// order's number alone.
        /// </summary>
        public static string ServiceOrderItemFullNumber(string customOrderNumber, int? orderItemNumber)
        {
            return orderItemNumber.HasValue
                ? ServiceOrderItemFullNumber(customOrderNumber, orderItemNumber.Value)
                : customOrderNumber;
        }

        public static bool IsOrderNew(ServiceOrderStatus orderStatus)
        {
            return orderStatus.IsOrderNew();
        }

        public static bool IsOrderSubmitted(ServiceOrderStatus orderStatus)
        {
            return orderStatus.IsOrderSubmitted();
        }

        /// <summary>
        /// Recomputes the item's totals from its tasks and parts that are not deleted: the service
        /// total from the task charges less the contract discount, the parts total (and the one
        /// before discount) from the taxable parts, the repairs total from the others. A total the
        /// user has overridden is left as it is.
        /// </summary>
        public static void RecalculateServiceOrderItemPrices(
            List<ServiceOrderItemTaskView> itemTaskViews,
            List<ServiceOrderItemPartView> partViews,
            int serviceOrderItemId,
            bool overrideServiceTotal,
            bool overridePartsTotal,
            bool overrideRepairsTotal,
            ref decimal? serviceTotal,
            ref decimal? partsTotal,
            ref decimal? partsTotalBeforeDiscount,
            ref decimal? repairsTotal)
        {
            var tasks = itemTaskViews
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId && !item.IsDeleted)
                .ToList();
            var parts = partViews
                .Where(item => item.ServiceOrderItemId == serviceOrderItemId && !item.IsDeleted)
                .ToList();

            if (!overrideServiceTotal)
            {
                serviceTotal = tasks.Sum(item =>
                    item.ServiceCharge - item.ServiceCharge * item.ContractDiscount.GetValueOrDefault() / PercentDivisor);
            }

            if (!overridePartsTotal)
            {
                partsTotal = parts.Where(item => item.IsTaxable)
                    .Sum(item => PriceUtil.PartCalculation.CalculatePrice(item.Quantity,
                        item.Discount.GetValueOrDefault() + item.ContractPartsDiscount.GetValueOrDefault(),
                        item.Price, item.DeliveryCharge, item.TimeSpentInMinutes, item.IsHourlyPricing));
                partsTotalBeforeDiscount = parts.Where(item => item.IsTaxable)
                    .Sum(item => PriceUtil.PartCalculation.CalculatePrice(item.Quantity, null,
                        item.Price, item.DeliveryCharge, item.TimeSpentInMinutes, item.IsHourlyPricing));
            }

            if (!overrideRepairsTotal)
            {
                repairsTotal = parts.Where(item => !item.IsTaxable)
                    .Sum(item => PriceUtil.PartCalculation.CalculatePrice(item.Quantity,
                        item.Discount.GetValueOrDefault() + item.ContractRepairsDiscount.GetValueOrDefault(),
                        item.Price, item.DeliveryCharge, item.TimeSpentInMinutes, item.IsHourlyPricing));
            }
        }
    }
}
