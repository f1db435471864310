using System;

namespace Sydabex.Core.Interfaces
{
    /// <summary>
    /// The signed-in session: the employee, the company and its settings, and the device's local
    /// time.
    /// </summary>
    public interface ISydabexContext
    {
        int EmployeeId { get; }

        string EmployeeFullName { get; }

        string EmployeeAliasFullName { get; }

        int CompanyId { get; }

        bool IncludeSydabexSpecifications { get; }

        bool LimitToolBySite { get; }

        bool UseNewToolSelectionRule { get; }

        DateTime ClientLocalTime { get; }
    }
}
