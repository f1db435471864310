/*
 * Helpers over views of an asset's previous service level. They list the distinct level ids, find
 * the view for one asset, and copy a view into a ServiceSegmentUpdateView so its earlier service
 * selection can feed a segment update.
 */
using System.Collections.Generic;
using System.Linq;

using ServiceOrderCommon.Service.Visitors.OrderServiceUpdater.Views;
using ServiceOrderCommon.Storage.Repositories.Orders.Views.Order;

namespace ServiceOrderCommon.Service.Extensions.ServiceLevel
{
    public static class PreviousServiceLevelViewExtension
    {
        public static int[] GetServiceLevelIds(this IEnumerable<PreviousServiceLevelView> previousServiceLevelViews)
        {
            return previousServiceLevelViews.Select(item => item.ServiceLevelId).Distinct().ToArray();
        }

        public static PreviousServiceLevelView? GetPreviousServiceLevelView(this IEnumerable<PreviousServiceLevelView> previousServiceLevelViews, int assetId)
        {
            // Returns the first view for the asset, or null when there is none; later views for
            // the same asset are ignored.
            return previousServiceLevelViews.FirstOrDefault(item => item.AssetId == assetId);
        }

        public static ServiceSegmentUpdateView ToServiceSegmentUpdateView(this PreviousServiceLevelView view)
        {
            // Copies the fields one to one, except ServiceOptionIds, which come from
            // GetSegmentOptionIds on the view; a field added to either type has to be mapped here
            // by hand.
            return new ServiceSegmentUpdateView
            {
                AssetId = view.AssetId,
                ProductId = view.ProductId,
                ServiceLevelId = view.ServiceLevelId,
                AllowVendorSelectSpecifications = view.AllowVendorSelectSpecifications,
                ServiceLevelName = view.ServiceLevelName,
                ServiceLevelCode = view.ServiceLevelCode,
                DocumentNumber = view.DocumentNumber,
                DocumentSection = view.DocumentSection,
                ServiceOptionIds = view.GetSegmentOptionIds(),
                ServiceGroupId = view.ServiceGroupId,
                ServiceGroupName = view.ServiceGroupName,
                AsFoundStandardGroupId = view.AsFoundStandardGroupId,
                AsLeftStandardGroupId = view.AsLeftStandardGroupId,
                ServicePricingId = view.ServicePricingId,
                ServiceAgreementId = view.ServiceAgreementId,
                ServiceAgreementItemId = view.ServiceAgreementItemId
            };
        }
    }
}
