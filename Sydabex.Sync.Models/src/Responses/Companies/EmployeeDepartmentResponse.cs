/*
 * Links an employee id to a department id with a position string.
 */
namespace Sydabex.Sync.Models.Responses.Companies
{
    public sealed class EmployeeDepartmentResponse : BaseResponse
    {
        public int EmployeeId { get; set; }
        public int DepartmentId { get; set; }
        public string Position { get; set; }
    }
}
