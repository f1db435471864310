using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Core.Shared.Reports.Models;
using Sydabex.Core.Shared.Reports.Views;

namespace Sydabex.Core.Lib.Utils
{
    public static class ReportTemplatesUtil
    {
        /// <summary>
        /// Chooses each item's template among the definition's variants. Variants of the item's
        /// client/vendor win over those tied to none. With channel condition logic, the variant
        /// whose condition is the item's channel count wins; otherwise, or when none matches, the
        /// variant without a condition, and failing that the first one.
        /// </summary>
        public static List<ServiceOrderItemTemplateView> ComposeServiceOrderItemTemplateView(List<ReportVariantConditionView> reportVariantConditionViews, List<ServiceOrderItemChannelView> serviceOrderItemChannelViews)
        {
            return serviceOrderItemChannelViews.Select(item =>
            {
                var variants = reportVariantConditionViews.Where(variant => variant.ClientVendorId == item.ClientVendorId).ToList();
                if (!variants.Any())
                {
                    variants = reportVariantConditionViews.Where(variant => variant.ClientVendorId == null).ToList();
                }

                var channelVariant = item.UseChannelConditionLogic && item.ChannelsCount.HasValue
                    ? variants.FirstOrDefault(variant => variant.Condition.ParseChannelCount() == item.ChannelsCount)
                    : null;

                var chosen = channelVariant
                             ?? variants.FirstOrDefault(variant => variant.Condition.IsNullOrWhiteSpace())
                             ?? variants.FirstOrDefault();

                return new ServiceOrderItemTemplateView
                {
                    ServiceOrderItemId = item.ServiceOrderItemId,
                    RdlcTemplate = chosen?.RdlcTemplate
                };
            }).ToList();
        }
    }
}
