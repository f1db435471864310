using System.Collections.Generic;

namespace Sydabex.Report.Models
{
    /// <summary>
    /// DataSources is left null by the constructor, while Parameters and DataSets start as empty
    /// lists.
    /// </summary>
    public class ReportConfiguration
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ReportConfiguration"/> class
        /// </summary>
        public ReportConfiguration()
        {
            // Callers can add items to these two lists right away, but must assign DataSources
            // before using it.
            Parameters = new List<ReportParameter>();
            DataSets = new List<ReportDataSet>();
        }

        /// <summary>
        /// Gets a list of all available data sources in the report
        /// </summary>
        public IList<string> DataSources { get; set; }

        /// <summary>
        /// Gets a list of all datasets
        /// </summary>
        public IList<ReportDataSet> DataSets { get; set; }

        /// <summary>
        /// Gets a collection of all parameters
        /// </summary>
        public IList<ReportParameter> Parameters { get; set; }
    }

}
