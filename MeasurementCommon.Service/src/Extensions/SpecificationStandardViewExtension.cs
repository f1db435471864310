/*
 * Chooses one standard from candidate specification views by comparing each view's specification
 * count with the number of measurement points. A standard is loaded through the supplied delegate
 * only when exactly one candidate remains; otherwise the result reports either no match or the
 * number of ambiguous matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Sydabex.Core.Lib.Models.Measurements;
using Sydabex.Core.Lib.Models.Measurements.Init;
using MeasurementCommon.Storage.Repositories.Standards.Views;

namespace MeasurementCommon.Service.Extensions
{
    public static class SpecificationStandardViewExtension
    {
        /// <summary>
        /// For example, with 3 views whose counts are 5, 5 and 8 and 5 points, two views match, so
        /// the method returns CreateMatched(2) without loading any standard.
        /// </summary>
        public static async Task<MatchStandardResult> MatchStandardByPointsCountAsync(this List<SpecificationStandardView> views, Func<Int32, Task<MeasurementStandardView>> getMeasurementStandardAsync, Int32 measurementPointCounts)
        {
            if (views == null || !views.Any())
            {
                return MatchStandardResult.CreateNotMatched();
            }
            
            // A single candidate is accepted even if its specification count differs from
            // measurementPointCounts.
            if (views.Count == 1)
            {
                return MatchStandardResult.CreateMatched(await getMeasurementStandardAsync(views.First().StandardId));
            }

            // Exact equality only; no view is chosen by nearest count.
            var matchedViews = views.Where(item => item.SpecificationsCount == measurementPointCounts).ToList();
            if (matchedViews.Count == 1)
            {
                return MatchStandardResult.CreateMatched(await getMeasurementStandardAsync(matchedViews.First().StandardId));
            }
            
            // Zero matches give NotMatched; two or more give a Matched result built from the count
            // alone, which leaves the caller to choose.
            return matchedViews.Count == 0 ? MatchStandardResult.CreateNotMatched() : MatchStandardResult.CreateMatched(matchedViews.Count);
        }
    }
}
