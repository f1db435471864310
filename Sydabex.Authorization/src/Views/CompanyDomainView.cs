/*
 * One company domain a user can sign in to, as returned by the domain lookups, with its
 * identifiers, lock state, single sign-on availability and feature flags.
 */
namespace Sydabex.Authorization.Views
{
    public class CompanyDomainView
    {
        public string CompanyName { get; set; }
        public string Domain { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public bool IsLocked { get; set; }
        public bool IncludeSydabexSpecifications { get; set; }
        public bool UseNewToolSelectionRule { get; set; }
        public bool LimitToolBySite { get; set; }
        public bool IsSingleSignOnAvailable { get; set; }
        public bool IsServiceProvider { get; set; }
    }
}
