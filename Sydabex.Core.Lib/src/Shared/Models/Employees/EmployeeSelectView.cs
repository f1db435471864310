/*
 * Holds an employee's id, names, alias, position, contact emails and phones, and image URL. It is
 * data only, with no logic.
 */
namespace Sydabex.Core.Shared.Models.Employees
{
    public class EmployeeSelectView
    {
        public int EmployeeId { get; set; }
        public string Email { get; set; }
        public string SubscriptionEmail { get; set; }
        public string Alias { get; set; }
        public string Position { get; set; }
        public string SubscriptionPhone { get; set; }
        public string OfficePhone { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string ImageUrl { get; set; }
    }
}
