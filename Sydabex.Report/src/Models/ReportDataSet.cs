using System.Collections.Generic;
using System.Data;

namespace Sydabex.Report.Models
{
    /// <summary>
    /// Represents a dataset partition
    /// </summary>
    public class ReportDataSet
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportDataSet"/> class
        /// </summary>
        public ReportDataSet()
        {
            // Starts empty, so lookups never hit a null dictionary unless the property is
            // replaced.
            QueryParameters = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets the dataset name
        /// </summary>
        public string DataSet { get; set; }

        /// <summary>
        /// Gets or sets the data source name
        /// </summary>
        public string DataSourceName { get; set; }

        /// <summary>
        /// Gets or sets a collection of all query parameters
        /// </summary>
        public IDictionary<string, string> QueryParameters { get; set; }

        /// <summary>
        /// Gets or sets the query type
        /// </summary>
        public CommandType CommandType { get; set; }

        /// <summary>
        /// Gets or sets the command text
        /// </summary>
        public string CommandText { get; set; }
    }

}
