/*
 * Copies the client vendor id, condition and RDLC template of each generate-report variant view
 * into a new report variant condition view; no other properties are set.
 */
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Shared.Reports.Views;
using Sydabex.Data.Views.Reports;

namespace Sydabex.Mobile.Reporting.Service.Extensions;

internal static class GenerateReportVariantViewExtensions
{
    public static IEnumerable<ReportVariantConditionView> ToReportVariantConditionView(
        this IEnumerable<GenerateReportVariantView> views)
    {
        // Select is deferred, so the projection runs again each time the result is enumerated.
        return views.Select(item => new ReportVariantConditionView()
        {
            ClientVendorId = item.ClientVendorId,
            Condition = item.Condition,
            RdlcTemplate = item.RdlcTemplate
        });
    }
}
