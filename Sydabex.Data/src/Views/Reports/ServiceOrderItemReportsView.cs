/*
 * Describes one report definition tied to a service order item, with its name, type and optional
 * horizontal and vertical counts.
 */
using System.Diagnostics.CodeAnalysis;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Data.Views.Reports
{
    [SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
    public class ServiceOrderItemReportsView
    {
        public int ReportDefinitionId { get; set; }

        public string ReportName { get; set; }

        public ReportType ReportType { get; set; }

        public int? HorizontalCount { get; set; }

        public int? VerticalCount { get; set; }
    }
}
