/*
 * Links an employee, and optionally a department, to a service order by integer ids.
 */
namespace Sydabex.Sync.Models.Responses.Orders
{
    public sealed class ServiceOrderAssignmentResponse : BaseResponse
    {
        public int   ServiceOrderId { get; set; }

        public int   EmployeeId{ get; set; }

        public int?  DepartmentId { get; set; }
    }
}
