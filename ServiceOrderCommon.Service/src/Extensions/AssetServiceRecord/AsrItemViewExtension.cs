/*
 * Looks up an order item's asset document number and section from service record item views.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using ServiceOrderCommon.Storage.Repositories.Assets.Views;

namespace ServiceOrderCommon.Service.Extensions.AssetServiceRecord
{
    public static class AsrItemViewExtension
    {
        public static (string DocumentNumber, string DocumentSection) GetDocumentNumberAndSectionOrDefault(this IEnumerable<AsrItemView> views, int serviceOrderItemId)
        {
            // Takes the first view for the item whose document number is not blank and turns a
            // null section into an empty string; with no match, the default tuple has both parts
            // null.
            return views.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.AssetDocumentNumber.IsNotNullOrWhiteSpace())
                .Select(item => (item.AssetDocumentNumber, item.AssetDocumentSection ?? string.Empty))
                .FirstOrDefault();
        }
    }
}
