namespace Sydabex.Core.Shared.Reports.Views
{
    /// <summary>
    /// One template variant of a report definition with the condition that selects it; a null
    /// ClientVendorId means the variant is not tied to a client/vendor.
    /// </summary>
    public class ReportVariantConditionView
    {
        public byte[] RdlcTemplate { get; set; }

        public string Condition { get; set; }

        public int? ClientVendorId { get; set; }
    }
}
