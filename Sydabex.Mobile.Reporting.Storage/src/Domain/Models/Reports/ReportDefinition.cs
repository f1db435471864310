/*
 * Describes one report: its name, its export format, optional page and report sizes with grid
 * counts and spacings, and the template variants and variable values that belong to it.
 */
using Sydabex.Core.Entity;
using Sydabex.Core.Lib.Enums;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Reports
{
    /// <summary>
    /// A report definition with its template variants and variable values.
    /// </summary>
    public class ReportDefinition : BaseEntity
    {
        public string ReportName { get; set; }

        public ReportExportFormat ExportFormat { get; set; }

        /// <summary>
        /// Every layout value is a nullable int, so each can be left unset on its own; nothing here
        /// gives a unit or a default.
        /// </summary>
        public int? PageWidth { get; set; }

        public int? PageHeight { get; set; }

        public int? PageLeftMargin { get; set; }

        public int? PageTopMargin { get; set; }

        public int? ReportWidth { get; set; }

        public int? ReportHeight { get; set; }

        public int? VerticalCount { get; set; }

        public int? HorizontalCount { get; set; }

        public int? VerticalSpacing { get; set; }

        public int? HorizontalSpacing { get; set; }

        public virtual ICollection<ReportVariant> ReportVariants { get; set; }

        /// <summary>
        /// These rows point back through their ReportDefinitionId, and each one also names a
        /// ReportVariable.
        /// </summary>
        public virtual ICollection<ReportVariableValue> ReportVariableValues { get; set; }
    }
}
