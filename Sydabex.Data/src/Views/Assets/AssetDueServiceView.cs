/*
 * Query row naming a schedule segment that an asset is due for. It gives the schedule and segment
 * names, an optional client vendor, and the next service date.
 */
using System;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Assets
{
    public class AssetDueServiceView : IQueryView
    {
        public int AssetId { get; set; }
        public int ScheduleSegmentId { get; set; }
        public string ScheduleName { get; set; }
        public string SegmentName { get; set; }
        public int? ClientVendorId { get; set; }
        public DateTime? NextServiceDate { get; set; }
    }
}
