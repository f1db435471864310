/*
 * Ties a report definition to a service group and a company through three non-nullable integer
 * ids, each zero when unset.
 */
namespace Sydabex.Sync.Models.Responses.Levels
{
    public class ServiceGroupReportResponse : BaseResponse
    {
        public int CompanyId { get; set; }
        public int ServiceGroupId { get; set; }
        public int ReportDefinitionId { get; set; }
    }
}
