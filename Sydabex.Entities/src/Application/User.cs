/*
 * Login entity holding credentials, company and employee ids, two company-id lists kept as
 * strings, and synchronization flags that the two methods each move in one direction only.
 */
using Sydabex.Core.Entity;

namespace Sydabex.Entities.Application
{
    /// <summary>
    /// User Login
    /// </summary>
    public class User : BaseEntity
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public int CompanyId { get; set; }
        public int EmployeeId { get; set; }
        public bool SynchronizationConfigured { get; set; }
        public bool FirstSynchronizationAttempt { get; set; }
        public string SelectedCompaniesIds { get; set; }
        public string AvailableCompaniesIds { get; set; }
        public bool SynchronizationRequired { get; set; }

        /// <summary>
        /// Sets the configured flag only; nothing in this class ever clears it again.
        /// </summary>
        public void ConfigureSynchronization()
        {
            SynchronizationConfigured = true;
        }

        /// <summary>
        /// Clears the required flag; setting it back to true is left to callers through the
        /// property.
        /// </summary>
        public void ResetSynchronizationRequirement()
        {
            SynchronizationRequired = false;
        }
    }
}
