/*
 * Looks up the asset document number and section for one service order item among asset service
 * record item views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Extensions;
using Sydabex.Data.Views.AssetServiceRecords;

namespace Sydabex.Services.Extensions.AssetServiceRecord
{
    public static class AsrItemViewExtension
    {
        public static (string documentNumber, string section) GetDocumentNumberAndSectionOrDefault(
            this IEnumerable<AsrItemView> views, int serviceOrderItemId)
        {
            // Takes the first view for the item whose AssetDocumentNumber passes
            // IsNotNullOrWhiteSpace; a null section becomes an empty string, and when nothing
            // matches the default tuple (null, null) is returned.
            return views.Where(item => item.ServiceOrderItemId == serviceOrderItemId)
                .Where(item => item.AssetDocumentNumber.IsNotNullOrWhiteSpace())
                .Select(item => (item.AssetDocumentNumber, item.AssetDocumentSection ?? String.Empty))
                .FirstOrDefault();
        }
    }
}
