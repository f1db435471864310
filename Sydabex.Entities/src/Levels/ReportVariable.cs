/*
 * Declares a named variable owned by a company. The value it takes in each report definition is
 * held in ReportVariableValue rows.
 */
using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Entities.Levels
{
    public class ReportVariable : BaseEntity
    {
        public int CompanyId { get; set; }

        public string VariableName { get; set; }

        public virtual Companies.Company Company { get; set; }

        public virtual ICollection<ReportVariableValue> ReportVariableValues { get; set; }
    }
}
