/*
 * Reads previous service level views: the distinct service level ids across the list, and the
 * first view for a given asset, or null when none matches.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Data.Views.ServiceLevels;

namespace Sydabex.Services.Extensions
{
    public static class PreviousServiceLevelViewExtension
    {
        public static int[] GetServiceLevelIds(this List<PreviousServiceLevelView> previousServiceLevelViews)
        {
            return previousServiceLevelViews.Select(item => item.ServiceLevelId).Distinct().ToArray();
        }

        public static PreviousServiceLevelView GetPreviousServiceLevelView(
            this List<PreviousServiceLevelView> previousServiceLevelViews, int assetId)
        {
            return previousServiceLevelViews.FirstOrDefault(item => item.AssetId == assetId);
        }
    }
}
