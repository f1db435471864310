/*
 * Names a report variable; the values it takes in each report definition are reached through
 * ReportVariableValues.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Reports
{
    /// <summary>
    /// A named report variable.
    /// </summary>
    public class ReportVariable : BaseEntity
    {
        public string VariableName { get; set; }

        public virtual ICollection<ReportVariableValue> ReportVariableValues { get; set; }
    }
}
