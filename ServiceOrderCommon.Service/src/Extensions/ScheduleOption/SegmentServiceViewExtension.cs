/*
 * Helpers over segment service views: merging their service level ids with given ids, and picking
 * the view for a segment and vendor.
 */
using System.Collections.Generic;
using System.Linq;
using ServiceOrderCommon.Storage.Repositories.Schedules.Views;

namespace ServiceOrderCommon.Service.Extensions.ScheduleOption
{
    public static class SegmentServiceViewExtension
    {
        public static int[] UnionServiceLevelIds(this List<SegmentServiceView> segmentServiceViews, int[] serviceLevelIds)
        {
            // Views without a level are skipped, and Union already drops duplicates; for example,
            // views {3, 5} and input {5, 8} give {3, 5, 8}.
            return segmentServiceViews.Where(item => item.ServiceLevelId.HasValue)
                .Select(item => item.ServiceLevelId!.Value)
                .Union(serviceLevelIds)
                .Distinct()
                .ToArray();
        }

        public static SegmentServiceView? SelectBySegment(this List<SegmentServiceView> segmentServiceViews, int? segmentId, int? vendorCompanyId)
        {
            // Null segment or vendor ids are compared as values, not treated as wildcards; with no
            // match, the result is null.
            return segmentServiceViews.Where(item => item.ScheduleSegmentId == segmentId).FirstOrDefault(item => item.VendorCompanyId == vendorCompanyId);
        }
    }
}
