using System;
using Sydabex.Core.Interfaces;

namespace Sydabex.Mobile
{
    /// <summary>
    /// Session context read from the App statics that login sets, so every read gives the
    /// current employee and company.
    /// </summary>
    internal sealed class SydabexContext : ISydabexContext
    {
        public int EmployeeId => App.CurrentEmployeeId;

        public string EmployeeFullName => App.EmployeeFullName;

        public string EmployeeAliasFullName => App.EmployeeAliasFullName;

        public int CompanyId => App.CurrentCompanyId;

        public bool IncludeSydabexSpecifications => App.IncludeSydabexSpecifications;

        public bool LimitToolBySite => App.LimitToolBySite;

        public bool UseNewToolSelectionRule => App.UseNewToolSelectionRule;

        public DateTime ClientLocalTime => DateTime.Now;
    }
}
