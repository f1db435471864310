/*
 * Names a company's service schedule, with optional client vendor and agreement item ids and two
 * bool flags, IsDeleted and IsInserted.
 */
namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class ServiceScheduleResponse : BaseResponse
    {
        public int      CompanyId { get; set; }

        public int?     ClientVendorId { get; set; }

        public string   ScheduleName { get; set; }

        public bool     IsDeleted { get; set; }

        public bool     IsInserted { get; set; }
        
        public int?     ServiceAgreementItemId { get; set; }
    }
}
