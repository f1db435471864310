/*
 * Holds a report template as raw bytes with its file name and a condition string. It also holds a
 * required report definition id and an optional client-vendor id.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public sealed class ReportVariantResponse : BaseResponse
    {
        public int ReportDefinitionId { get; set; }
        public byte[] RdlcTemplate { get; set; }
        public string RdlcFileName { get; set; }
        public string Condition { get; set; }
        public int? ClientVendorId { get; set; }	
    }
}
