using System;

namespace MeasurementCommon.Storage.Repositories.Tools.Filters
{
    /// <summary>
    /// Filter class for <see cref="EmployeeToolSelectionViewRepository"/>.
    /// </summary>
    public sealed class EmployeeToolSelectionViewFilter
    {
        /// <summary>
        /// Employee for whom tools are selected.
        /// </summary>
        public int EmployeeId { get; set; }
        /// <summary>
        /// Client local time at which data was retrieved.
        /// </summary>
        public DateTime ClientLocalTime { get; set; }
        /// <summary>
        /// Parameter ids to filter by; the elements are nullable.
        /// </summary>
        public int?[] ParameterIds { get; set; }
        public int?[] ToolTypeIds { get; set; }
        /// <summary>
        /// Company whose tools are searched.
        /// </summary>
        public int CompanyId { get; set; }
    }
}
