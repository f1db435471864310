using System;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Shared.Reports.Extensions
{
    public static class ReportExportFormatExtension
    {
        /// <summary>
        /// The file extension, with its dot, of a report saved in this format. A PdfImage report is
        /// rendered as PDF and then converted to a PNG image.
        /// </summary>
        public static string ToExtension(this ReportExportFormat reportExportFormat)
        {
            switch (reportExportFormat)
            {
                case ReportExportFormat.Pdf:
                    return ".pdf";
                case ReportExportFormat.PdfImage:
                    return ".png";
                case ReportExportFormat.Excel:
                    return ".xlsx";
                case ReportExportFormat.Doc:
                    return ".docx";
                default:
                    throw new ArgumentOutOfRangeException(nameof(reportExportFormat), reportExportFormat, null);
            }
        }

        /// <summary>
        /// The resource type the report engine renders this format with.
        /// </summary>
        public static ReportResourceType ToReportType(this ReportExportFormat reportExportFormat)
        {
            switch (reportExportFormat)
            {
                case ReportExportFormat.Pdf:
                    return ReportResourceType.Pdf;
                case ReportExportFormat.PdfImage:
                    return ReportResourceType.PdfImage;
                case ReportExportFormat.Excel:
                    return ReportResourceType.Excel;
                case ReportExportFormat.Doc:
                    return ReportResourceType.Doc;
                default:
                    throw new ArgumentOutOfRangeException(nameof(reportExportFormat), reportExportFormat, null);
            }
        }
    }
}
