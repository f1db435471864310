/*
 * Carries a company's name, domain and ids, and a set of per-company boolean settings such as lock
 * state and single sign-on availability. Unlike the neighbouring company views, it does not
 * implement IQueryView.
 */
namespace Sydabex.Data.Views.Companies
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
