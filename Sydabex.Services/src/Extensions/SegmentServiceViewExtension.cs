/*
 * Picks a segment service view by schedule segment and vendor company.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Data.Views.Schedules;

namespace Sydabex.Services.Extensions
{
    public static class SegmentServiceViewExtension
    {
        public static SegmentServiceView SelectSegmentServiceViewWithoutServiceGroup(
            this List<SegmentServiceView> segmentServiceViews,
            int? segmentId,
            int? vendorCompanyId)
        {
            // A null argument matches no row that has a value set; among the matching rows, the
            // first one with a ServiceGroupId is returned, or null if there is none.
            return segmentServiceViews.Where(item => item.ScheduleSegmentId == segmentId)
                .Where(item => item.VendorCompanyId == vendorCompanyId)
                .FirstOrDefault(item => item.ServiceGroupId.HasValue);
        }
    }
}
