/*
 * Describes a service charge with its name, description, unit name and estimated unit count, tied
 * to a company by integer id.
 */
namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceChargeResponse : BaseResponse
    {
        public string   Name { get; set; }
        
        public string   Description { get; set; }

        public string   UnitName { get; set; }

        public decimal  EstimatedUnits { get; set; }
        
        public int      CompanyId { get; set; }
    }
}
