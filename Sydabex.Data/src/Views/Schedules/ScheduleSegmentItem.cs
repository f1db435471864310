/*
 * Summarizes one schedule segment: its id, the owning schedule's id and name, the segment name and
 * its interval.
 */
using Sydabex.Core.Lib.Enums;
using Sydabex.Database.Interfaces;

namespace Sydabex.Data.Views.Schedules
{
	public class ScheduleSegmentItem : IQueryView
	{
        public int ScheduleSegmentId { get; set; }

        public int ServiceScheduleId { get; set; }

        public string ScheduleName { get; set; }

		public string SegmentName { get; set; }

        public ScheduleInterval ScheduleInterval { get; set; }
	}
}
