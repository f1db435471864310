/*
 * Reduces a set of measurement point tolerances to the largest absolute lower bound and the
 * largest absolute upper bound. GetMinMaxTolerance returns a pair of nulls for null or empty input
 * and otherwise asks the two helpers, which each repeat that check, take the absolute value of
 * their bound for every tolerance, order descending and keep the first.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using MeasurementCommon.Domain.Models.Measurements;

namespace MeasurementCommon.Service.Extensions
{
    public static class MeasurementPointToleranceExtension
    {
        public static (decimal? min, decimal? max) GetMinMaxTolerance(this IEnumerable<MeasurementPointTolerance> measurementPointTolerances)
        {
            if (measurementPointTolerances == null || measurementPointTolerances.Empty())
            {
                return (null, null);
            }
            var min = measurementPointTolerances.GetMaxToleranceMinimumFromTolerances();
            var max = measurementPointTolerances.GetMaxToleranceMaximumFromTolerances();
            return (min, max);
        }


        public static decimal? GetMaxToleranceMinimumFromTolerances(this IEnumerable<MeasurementPointTolerance> measurementPointTolerances)
        {
            if (measurementPointTolerances == null || measurementPointTolerances.Empty())
            {
                return null;
            }
            return measurementPointTolerances
                .Select(item => 
                {
                    decimal? valueMin = item.Tolerance.Minimum;
                    // A missing Minimum counts as zero and signs are dropped: minimums of -0.5,
                    // null and -1.2 become 0.5, 0 and 1.2, so 1.2 is returned.
                    return System.Math.Abs((valueMin ?? item.Tolerance.Minimum).GetValueOrDefault());
                })
                .OrderByDescending(item => item)
                .FirstOrDefault();
        }

        public static decimal? GetMaxToleranceMaximumFromTolerances(this IEnumerable<MeasurementPointTolerance> measurementPointTolerances)
        {
            if (measurementPointTolerances == null || measurementPointTolerances.Empty())
            {
                return null;
            }
            return measurementPointTolerances
                .Select(item => System.Math.Abs(item.Tolerance.Maximum.GetValueOrDefault()))
                .OrderByDescending(item => item)
                .FirstOrDefault();
        }
    }
}
