/*
 * Subclasses SydabexBaseReport with no new members, forwarding the resource type to the base
 * constructor.
 */
using Sydabex.Core.Lib.Enums;

namespace Sydabex.Report.Core
{
    public class SydabexReport : Sydabex.Report.Reports.SydabexBaseReport
    {
        public SydabexReport(ReportResourceType reportResource) : base(reportResource)
        {
        }
    }
}
