/*
 * Turns ranked fallback rows into flat attribute lists: each method groups the rows, keeps the
 * lowest-Priority row of each group and projects it into a view type. The tool and asset variants
 * key groups on proprietor Id and attribute name, while the uncertainty variant keys on name
 * alone.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Models.Attributes.AssetAttributes;
using Sydabex.Core.Lib.Models.Attributes.ToolAttributes;
using Sydabex.Core.Lib.Models.Uncertainty;

namespace Sydabex.Core.Lib.Models.Attributes
{
    /// <summary>
    /// Reduces ranked fallback rows to one value per proprietor and attribute: the row with the
    /// lowest Priority wins.
    /// </summary>
    public static class AttributeFallbackViewExtension
    {
        /// <summary>
        /// Groups by name only, so rows for different Ids that share a name collapse into one
        /// entry, and Id is dropped from the output.
        /// </summary>
        public static List<AttributeView> ToUncertaintyAttributeViews(this IEnumerable<AttributeFallbackView> fallbackViews)
        {
            // OrderBy is stable, so on a Priority tie the earlier input row wins; e.g. rows
            // ("Range", 2, "10") and ("Range", 1, "12") give "12". Output follows the first
            // appearance of each name, and empty input gives an empty list.
            return fallbackViews
                .GroupBy(item => item.AttributeName)
                .Select(group => group.OrderBy(item => item.Priority).First())
                .Select(item => new AttributeView
                {
                    Name = item.AttributeName,
                    Value = item.AttributeValue
                })
                .ToList();
        }

        public static List<ToolAttributeView> ToUncertaintyToolAttributeViews(this IEnumerable<AttributeFallbackView> fallbackViews)
        {
            // Passes the rows on to ToToolAttributeViews without changes.
            return fallbackViews.ToToolAttributeViews();
        }

        public static List<ToolAttributeView> ToToolAttributeViews(this IEnumerable<AttributeFallbackView> fallbackViews)
        {
            // Keyed by Id and name together, so each tool keeps its own winning value for every
            // attribute.
            return fallbackViews
                .GroupBy(item => new { item.Id, item.AttributeName })
                .Select(group => group.OrderBy(item => item.Priority).First())
                .Select(item => new ToolAttributeView
                {
                    ToolId = item.Id,
                    Name = item.AttributeName,
                    Value = item.AttributeValue
                })
                .ToList();
        }

        public static List<AssetAttributeView> ToAssetAttributeViews(this IEnumerable<AttributeFallbackView> fallbackViews)
        {
            // Same reduction as for tools, projected to AssetAttributeView with Id as AssetId.
            return fallbackViews
                .GroupBy(item => new { item.Id, item.AttributeName })
                .Select(group => group.OrderBy(item => item.Priority).First())
                .Select(item => new AssetAttributeView
                {
                    AssetId = item.Id,
                    Name = item.AttributeName,
                    Value = item.AttributeValue
                })
                .ToList();
        }
    }
}
