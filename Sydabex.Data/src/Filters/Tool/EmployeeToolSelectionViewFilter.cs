/*
 * Criteria for choosing an employee's tools: employee, company, the client's local time and
 * nullable parameter ids.
 */
using System;

namespace Sydabex.Data.Filters.Tool
{
    public class EmployeeToolSelectionViewFilter
    {
        public int EmployeeId { get; set; }
        public DateTime ClientLocalTime { get; set; }
        public int?[] ParameterIds { get; set; }
        public int CompanyId { get; set; }
    }
}
