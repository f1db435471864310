/*
 * Holds an employee's identity, contact, culture and account-state data, plus two impersonation
 * flags, and derives display names from the stored name parts. FullName and AliasFullName have no
 * backing field. Each read calls StringUtils.ComposeFullName on the current values, so changing
 * FirstName, LastName or Alias changes them at once.
 */
namespace Sydabex.Data.Views.Employees
{
    using System;
    using Sydabex.Core.Lib.Utils;

    public class EmployeeContextView
    {
        public int Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Alias { get; set; }

        public string SubscriptionEmail { get; set; }

        public string Email { get; set; }

        public string Phone { get; set; }

        public string CultureName { get; set; }

        public string CultureUiName { get; set; }

        public DateTime? LastSeenDateUtc { get; set; }

        public int CustomerId { get; set; }

        public bool IsDeleted { get; set; }

        public bool IsLocked { get; set; }

        public bool AsImpersonator { get; set; }

        public bool ImpersonatorAsAdmin { get; set; }

        public string FullName
        {
            get
            {
                return StringUtils.ComposeFullName(this.FirstName, this.LastName);
            }
        }

        public string AliasFullName
        {
            get
            {
                // Alias is passed first, ahead of FirstName and LastName; how null or empty parts
                // are joined is decided by ComposeFullName.
                return StringUtils.ComposeFullName(this.Alias, this.FirstName, this.LastName);
            }
        }
    }
}
