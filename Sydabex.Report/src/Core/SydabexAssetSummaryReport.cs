/*
 * Adds no members to SydabexBaseReport; its constructor just passes the report resource type to
 * the base.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Core
{
    public class SydabexAssetSummaryReport : Sydabex.Report.Reports.SydabexBaseReport
    {
        public SydabexAssetSummaryReport(ReportResourceType reportResourceType) : base(reportResourceType)
        {
        }
    }
}
