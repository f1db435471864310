/*
 * Names a schedule segment by id, with nullable schedule name, segment name and service level code
 * strings.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Schedules;

[SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
public class SegmentInformationView
{
	public int ScheduleSegmentId { get; set; }

	public string? ScheduleName { get; set; }

	public string? SegmentName { get; set; }

    public string? ServiceLevelCode { get; set; }
}
