namespace ServiceOrderCommon.Domain.Models.Companies
{
    /// <summary>
    /// Person behind an employee; stored in the employee's own table row.
    /// </summary>
    public class Customer : BaseServiceOrderCommonEntity<int>
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Email { get; set; }
    }
}
