/*
 * Finds sets of tool ranges whose RangeMax values add up exactly to a target, using a depth-first
 * search with backtracking that is capped by a combination count and a sequence length.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Data.Views.ToolRange;

namespace MeasurementCommon.Service.Extensions;

internal static class ToolRangeExtension
{
    /// <summary>
    /// Only ranges with RangeMax at or below target take part, ordered largest first and then by
    /// RangeTitle. A null target fails every comparison, so it yields an empty result. Example:
    /// maxima 5, 3 and 2 with target 5 give [5] and then [3, 2].
    /// </summary>
    internal static List<List<ToolRangeSelectorView>> GetCombinations(
        this List<ToolRangeSelectorView> toolRangeSelectorViews, decimal? target, int maxCombinationCount = 10, int maxSequenceLength = 20)
    {
        var combinations = new List<List<ToolRangeSelectorView>>();
        toolRangeSelectorViews = toolRangeSelectorViews
            .Where(item => item.RangeMax <= target)
            .ToList()
            .OrderByDescending(item => item.RangeMax)
            .ThenBy(item => item.RangeTitle)
            .ToList();

        CombineSum(toolRangeSelectorViews, target, 0, new List<ToolRangeSelectorView>(), combinations,
            maxCombinationCount, maxSequenceLength);

        return combinations;
    }

    private static void CombineSum(IList<ToolRangeSelectorView> toolRangeSelectorViews, decimal? target, int start,
        IList<ToolRangeSelectorView> candidates,
        ICollection<List<ToolRangeSelectorView>> combinations, int maxCombinationCount, int maxSequenceLength)
    {
        // Only an exact decimal remainder of zero counts. A copy of the candidates is stored
        // because the list itself keeps changing.
        if (target == 0)
        {
            combinations.Add(new List<ToolRangeSelectorView>(candidates));
            return;
        }
        if (target < 0) return;

        for (var i = start; i < toolRangeSelectorViews.Count; ++i)
        {
            // Skips an entry that is == to the one before it at the same depth, so equal entries
            // do not repeat a combination.
            if (i != start && toolRangeSelectorViews[i] == toolRangeSelectorViews[i - 1]) continue;

            candidates.Add(toolRangeSelectorViews[i]);
            CombineSum(toolRangeSelectorViews, target - toolRangeSelectorViews[i].RangeMax, i + 1, candidates,
                combinations, maxCombinationCount, maxSequenceLength);

            // Once the candidate list reaches maxSequenceLength, each frame returns without
            // removing its entry, so every enclosing frame also returns.
            if (candidates.Count >= maxSequenceLength)
                return;

            // After the cap is hit, every enclosing frame sees the same count and returns, so at
            // most maxCombinationCount results come back.
            if (combinations.Count == maxCombinationCount)
                return;

            candidates.RemoveAt(candidates.Count - 1);
        }
    }
}
