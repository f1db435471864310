using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Mobile.Synchronization.Domain.Models.Levels
{
    /// <summary>
    /// Layout and export settings for one report; the nullable page sizes and margins are left
    /// unset when the defaults are used.
    /// </summary>
    public class ReportDefinition : BaseEntity
    {
        #region Model Properties
        /// <summary>
        /// Name of the report.
        /// </summary>
        public string ReportName { get; set; }
        /// <summary>
        /// Section on the report.
        /// </summary>
        public string ReportSection { get; set; }
        /// <summary>
        /// Indicates if this will be exported with Microsoft RDLC or XtraReport
        /// </summary>
        public ReportExportFormat ExportFormat { get; set; }
        /// <summary>
        /// Will the report be check in or review?
        /// </summary>
        public ReportVisibility ReportVisibility { get; set; }
        /// <summary>
        /// Page width.
        /// </summary>
        public int? PageWidth { get; set; }
        /// <summary>
        /// Page Height.
        /// </summary>
        public int? PageHeight { get; set; }
        /// <summary>
        /// Left Margin.
        /// </summary>
        public int? PageLeftMargin { get; set; }
        /// <summary>
        /// Right Margin.
        /// </summary>
        public int? PageRightMargin { get; set; }
        /// <summary>
        /// Top Margin.
        /// </summary>
        public int? PageTopMargin { get; set; }
        /// <summary>
        /// Bottom Margin.
        /// </summary>
        public int? PageBottomMargin { get; set; }
        /// <summary>
        /// Report width.
        /// </summary>
        public int? ReportWidth { get; set; }
        /// <summary>
        /// Report Height.
        /// </summary>
        public int? ReportHeight { get; set; }
        /// <summary>
        /// Vertical Count.
        /// </summary>
        public int? VerticalCount { get; set; }
        /// <summary>
        /// Horizontal Count.
        /// </summary>
        public int? HorizontalCount { get; set; }
        /// <summary>
        /// Vertical Spacing.
        /// </summary>
        public int? VerticalSpacing { get; set; }
        /// <summary>
        /// Horizontal Spacing.
        /// </summary>
        public int? HorizontalSpacing { get; set; }
        /// <summary>
        /// Indicates the type of report.
        /// </summary>
        public ReportType ReportType { get; set; }
        /// <summary>
        /// Company identifier.
        /// </summary>
        public int CompanyId { get; set; }
        /// <summary>
        /// Indicates if the report is not available for manual selection.
        /// </summary>
        public bool DisallowManualGeneration { get; set; }
        #endregion


    }
}
