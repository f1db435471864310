using Sydabex.Core.Entity;

namespace Sydabex.Mobile.Reporting.Domain.Models.Reports
{
    /// <summary>
    /// One RDLC template of a report definition; with a ClientVendorId it is used only for that
    /// client vendor's orders.
    /// </summary>
    public class ReportVariant : BaseEntity
    {
        public int ReportDefinitionId { get; set; }

        public byte[] RdlcTemplate { get; set; }

        public string Condition { get; set; }

        public int? ClientVendorId { get; set; }

        public virtual ReportDefinition ReportDefinition { get; set; }
    }
}
