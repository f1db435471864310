/*
 * Pairs a dataset name with an untyped enumerable of rows, exposed through IReportDataSource with
 * public setters.
 */
using Sydabex.Core.Reports;
using System.Collections;

namespace Sydabex.Report.Reports
{
    public class ReportDataSource : IReportDataSource
    {
        public string Name { get; set; }
        public IEnumerable Value { get; set; }

        public ReportDataSource(string name, IEnumerable value)
        {
            Name = name;
            Value = value;
        }
    }
}
