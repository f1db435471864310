/*
 * Links a service schedule segment id to a service option id.
 */
namespace Sydabex.Data.Views.Schedules;

public class ScheduleOptionView
{
	public int ServiceScheduleSegmentId { get; set; }

	public int ServiceOptionId { get; set; }
}
