/*
 * Ties an asset id to client, vendor and client-vendor ids, an optional schedule segment and
 * schedule with their names and interval, a one-time service flag and an optional service
 * agreement item asset id.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Schedules
{
    public class ServiceOrderItemForSegmentView : IQueryView
    {
        public int AssetId { get; set; }

        public int VendorCompanyId { get; set; }

        public int ClientCompanyId { get; set; }

        public int ClientVendorId { get; set; }

        public bool ClientIsSponsored { get; set; }

        public int? ServiceScheduleSegmentId { get; set; }

        public int? ServiceScheduleId { get; set; }

        public string SegmentName { get; set; }

        public string ScheduleName { get; set; }

        public ScheduleInterval ServiceInterval { get; set; }

        public bool EnableOneTimeService { get; set; }

        public int? ServiceAgreementItemAssetId { get; set; }
    }
}
