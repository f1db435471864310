/*
 * Holds the name parts of one employee, keyed by EmployeeId, without composing them into a full
 * name.
 */
namespace Sydabex.Data.Views.Employees
{
    public sealed class EmployeeFullNameView
    {
        public int EmployeeId { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Alias { get; set; }
    }
}
