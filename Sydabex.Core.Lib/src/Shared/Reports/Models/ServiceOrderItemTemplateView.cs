namespace Sydabex.Core.Shared.Reports.Models
{
    /// <summary>
    /// The report template (RDLC bytes) chosen for one service order item; null when the
    /// definition has no variant for it.
    /// </summary>
    public class ServiceOrderItemTemplateView
    {
        public int ServiceOrderItemId { get; set; }
        public byte[] RdlcTemplate { get; set; }
    }
}
