using System;
using System.Collections.Generic;
using System.Linq;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Extensions
{
    public static class ReportTypeGroupExtension
    {
        /// <summary>
        /// The purpose group a report type is offered under.
        /// </summary>
        private static ReportTypeGroup ToPurposeGroup(this ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.ServiceOrderSummary:
                case ReportType.ServiceOrderDetail:
                    return ReportTypeGroup.ServiceOrder;
                case ReportType.SerialsReport:
                    return ReportTypeGroup.SerialsReport;
                case ReportType.Certificate:
                    return ReportTypeGroup.Certificates;
                case ReportType.PackagingLabel:
                    return ReportTypeGroup.Packaging;
                case ReportType.ItemCertificate:
                    return ReportTypeGroup.ItemAssetCertificateProvider;
                case ReportType.ItemLabel:
                    return ReportTypeGroup.ItemAssetLabelProvider;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reportType), reportType, null);
            }
        }

        /// <summary>
        /// The layout group whose report generates this type: order summary or detail for the
        /// service order reports, asset detail for certificates, asset summary for lists and labels.
        /// </summary>
        public static ReportTypeGroup ToReportTypeGroup(this ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.ServiceOrderSummary:
                    return ReportTypeGroup.SummaryReport;
                case ReportType.ServiceOrderDetail:
                    return ReportTypeGroup.DetailReport;
                case ReportType.Certificate:
                case ReportType.ItemCertificate:
                    return ReportTypeGroup.AssetDetailReport;
                case ReportType.SerialsReport:
                case ReportType.PackagingLabel:
                case ReportType.ItemLabel:
                    return ReportTypeGroup.AssetSummaryReport;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reportType), reportType, null);
            }
        }

        /// <summary>
        /// Every report type that belongs to the group, whether as its purpose or as its layout.
        /// </summary>
        public static List<ReportType> GetRelatedReportTypes(this ReportTypeGroup reportTypeGroup)
        {
            return Enum.GetValues(typeof(ReportType)).Cast<ReportType>()
                .Where(item => item.ToPurposeGroup() == reportTypeGroup || item.ToReportTypeGroup() == reportTypeGroup)
                .ToList();
        }
    }
}
