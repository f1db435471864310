/*
 * Short segment summary with id, name and interval; OnSegmentId is nullable, so the reference to
 * another segment may be absent.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Schedules
{
    public class ScheduleSegmentShortInfo : IQueryView
    {
        public int SegmentId { get; set; }

        public string SegmentName { get; set; }

        public ScheduleInterval ServiceInterval { get; set; }

        public int? OnSegmentId { get; set; }
    }
}
