/*
 * Projects standards into MeasurementStandardView inside the query. Id becomes StandardId, and
 * GroupName is read through the StandardGroup navigation within the same query, so no Include is
 * needed.
 */
using Sydabex.Core.Lib.Models.Measurements.Init;
using Sydabex.Entities.Standards;
using System.Linq;

namespace Sydabex.Data.Extensions
{
    public static class StandardExtension
    {
        public static IQueryable<MeasurementStandardView> SelectMeasurementStandardView(this IQueryable<Standard> query)
        {
            return query.Select(item => new MeasurementStandardView
            {
                StandardId = item.Id,
                StandardTitle = item.StandardTitle,
                StandardSubtitle = item.StandardSubtitle,
                GroupName = item.StandardGroup.GroupName,
                ApplyForce = item.ApplyForce,
            });
        }
    }
}
