using System.Linq;
using Sydabex.Core.Lib.Enums;
using Sydabex.Core.Lib.Extensions;

namespace Sydabex.Core.Lib.Logic
{
    public static class ReportTypeExtension
    {
        /// <summary>
        /// The report types offered for a whole order: those of the service order, serials,
        /// certificates and packaging groups.
        /// </summary>
        public static ReportType[] OrderReportTypes()
        {
            return new[]
                {
                    ReportTypeGroup.ServiceOrder,
                    ReportTypeGroup.SerialsReport,
                    ReportTypeGroup.Certificates,
                    ReportTypeGroup.Packaging
                }
                .SelectMany(item => item.GetRelatedReportTypes())
                .Distinct()
                .ToArray();
        }
    }
}
