/*
 * Describes a company department with a name, description text and whether it accepts service
 * orders.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class DepartmentResponse : BaseResponse
    {
        public string Name { get; set; }
        public string Desctiption { get; set; }
        public int CompanyId { get; set; }
        public bool AcceptsServiceOrders { get; set; }
    }
}
