/*
 * Links an asset to a service schedule with an optional initial segment and service date and a
 * flag for whether the schedule drives servicing, plus a version array and a UTC update time.
 */
using System;

namespace Sydabex.Sync.Models.Post.ServiceOrders
{
    public sealed class AssetServiceSchedule : PostBase, IVersionable, Core.Entities.IUpdatedOnUtc
    {
        /*navigational*/
        public int       AssetId           { get; set; }
        public int       ServiceScheduleId { get; set; }
        public int?      InitialSegmentId  { get; set; }
        public DateTime? InitialServiceDate{ get; set; }
        public bool      IsDrivenBySchedule{ get; set; }

        /*general*/
        public byte[]    DataVersion       { get; set; }
        public DateTime  UpdatedOnUtc      { get; set; }

    }
}
