/*
 * Describes a measurement technique for one company and measured quantity, with a name, a
 * description and a document number and section.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class TechniqueResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public int MeasuredQuantityId { get; set; }
        public string TechniqueName { get; set; }
        public string TechniqueDescription { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentSection { get; set; }
    }
}
