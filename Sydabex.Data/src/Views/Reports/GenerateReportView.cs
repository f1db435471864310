/*
 * Describes a report to generate: its id, name, export format, type and visibility, plus variants
 * that each pair a condition and an optional client-vendor id with an RDLC template held as bytes.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Reports
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public sealed class GenerateReportView
    {
        public int Id { get; set; }

        public string ReportName { get; set; }

        public ReportExportFormat ExportFormat { get; set; }

        public ReportType ReportType { get; set; }

        public ReportVisibility ReportVisibility { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add or iterate without a null check unless the
        /// property is reassigned.
        /// </summary>
        public List<GenerateReportVariantView> ReportVariants { get; set; } =
            new List<GenerateReportVariantView>();
    }

    public sealed class GenerateReportVariantView
    {
        public string Condition { get; set; }

        public int? ClientVendorId { get; set; }

        public byte[] RdlcTemplate { get; set; }
    }
}
