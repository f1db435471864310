/*
 * Describes one report a company can produce: its export format, visibility, type, page and layout
 * sizes, and a manual-generation flag. It also links to variable values, client or service-level
 * preferences, template variants and service orders that use it.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace Sydabex.Entities.Levels
{
    public class ReportDefinition : BaseEntity
    {
        public string ReportName { get; set; }

        public string ReportSection { get; set; }

        public ReportExportFormat ExportFormat { get; set; }

        public ReportVisibility ReportVisibility { get; set; }

        /// <summary>
        /// Every page, margin and report size is a nullable int, so null means unset. Nothing here
        /// checks that the margins or report size fit inside the page.
        /// </summary>
        public int? PageWidth { get; set; }

        public int? PageHeight { get; set; }

        public int? PageLeftMargin { get; set; }

        public int? PageRightMargin { get; set; }

        public int? PageTopMargin { get; set; }

        public int? PageBottomMargin { get; set; }

        public int? ReportWidth { get; set; }

        public int? ReportHeight { get; set; }

        /// <summary>
        /// The counts and spacings are stored as given, and no code here relates them to
        /// ReportWidth, ReportHeight or the page size.
        /// </summary>
        public int? VerticalCount { get; set; }

        public int? HorizontalCount { get; set; }

        public int? VerticalSpacing { get; set; }

        public int? HorizontalSpacing { get; set; }

        public ReportType ReportType { get; set; }

        public int CompanyId { get; set; }

        /// <summary>
        /// Only a stored flag; this entity does nothing to block generation itself.
        /// </summary>
        public bool DisallowManualGeneration { get; set; }

        public virtual Companies.Company Company { get; set; }

        public virtual ICollection<ReportVariableValue> ReportVariableValues { get; set; }

        public virtual ICollection<ReportPreference> ReportPreferences { get; set; }

        public virtual ICollection<ReportVariant> ReportVariants { get; set; }

        public virtual ICollection<Orders.ServiceOrder> ServiceOrders { get; set; }
    }
}
