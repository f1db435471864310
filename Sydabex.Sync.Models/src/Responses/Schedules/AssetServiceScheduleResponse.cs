/*
 * Binds an asset to a service schedule, with an optional starting segment and first service date,
 * a schedule-driven flag and a byte-array version.
 */
using System;

namespace Sydabex.Sync.Models.Responses.Schedules
{
    public sealed class AssetServiceScheduleResponse : BaseResponse
    {
        public int          AssetId { get; set; }
        
        public int          ServiceScheduleId { get; set; }
        
        public int?         InitialSegmentId { get; set; }

        public DateTime?    InitialServiceDate { get; set; }

        public bool         IsDrivenBySchedule { get; set; }
        
        public byte[]       DataVersion { get; set; }
    }
}
