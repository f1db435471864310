/*
 * Describes one company the user can sign in to: the employee id for that company, whether the
 * employee is locked, and per-company feature flags that LoginPageModel copies into App and
 * Settings after a successful login.
 */
namespace Sydabex.Mobile.Mvvm.Models.Logins
{
    public class CompanyDomainModel
    {
        public string CompanyName { get; set; }
        public string Domain { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public bool IsLocked { get; set; }
        public bool IncludeSydabexSpecifications { get; set; }
        public bool UseNewToolSelectionRule { get; set; }
        public bool IsSingleSignOnAvailable { get; set; }
        public bool LimitToolBySite { get; set; }
        public bool IsServiceProvider { get; set; }
    }
}
