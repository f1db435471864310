/*
 * Two GetServiceOptionIds overloads that return distinct service option ids, one from schedule
 * option views filtered by segment and one from order option views filtered by order item.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace ServiceOrderCommon.Service.Extensions.ScheduleOption
{
    public static class ScheduleOptionViewExtension
    {
        public static int[] GetServiceOptionIds(this IEnumerable<ScheduleOptionView> scheduleOptionViews, int segmentId)
        {
            return scheduleOptionViews.Where(item => item.ServiceScheduleSegmentId == segmentId)
                .Select(item => item.ServiceOptionId)
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// The receiver type picks this overload: a List of order option views, filtered on order
        /// item id instead of segment id.
        /// </summary>
        public static int[] GetServiceOptionIds(this List<ServiceOrderOptionView> optionViews, int serviceOrderItemId)
        {
            return optionViews.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Select(item => item.ServiceOptionId)
                .Distinct()
                .ToArray();
        }
    }
}
