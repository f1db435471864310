/*
 * Pairs one schedule segment with one service option id.
 */
namespace ServiceOrderCommon.Storage.Repositories.Schedules.Views
{
  public class ScheduleOptionView
  {
    public int ServiceScheduleSegmentId { get; set; }
    public int ServiceOptionId { get; set; }
  }
}
