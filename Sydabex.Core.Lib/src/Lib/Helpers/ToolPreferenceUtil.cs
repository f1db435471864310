using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Shared.Views;

namespace Sydabex.Core.Lib.Helpers
{
    public static class ToolPreferenceUtil
    {
        /// <summary>
        /// The preferred tool whose range holds the expected value (a missing limit is open),
        /// the narrowest range first; null when none holds it.
        /// </summary>
        public static int? GetApplicableToolId(List<ToolPreferenceSelectionView> views, decimal? expectedValue)
        {
            var value = expectedValue.GetValueOrDefault();

            return views
                .Where(item => (!item.RangeMin.HasValue || item.RangeMin <= value) && (!item.RangeMax.HasValue || value <= item.RangeMax))
                .OrderBy(item => item.RangeMax.HasValue && item.RangeMin.HasValue ? item.RangeMax - item.RangeMin : decimal.MaxValue)
                .Select(item => (int?)item.ToolId)
                .FirstOrDefault();
        }
    }
}
