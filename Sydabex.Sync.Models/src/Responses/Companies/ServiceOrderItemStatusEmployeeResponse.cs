/*
 * Links one service order item status id to one employee id.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class ServiceOrderItemStatusEmployeeResponse : BaseResponse
    {
        public int ServiceOrderItemStatusId { get; set; }
        public int EmployeeId { get; set; }
    }
}
