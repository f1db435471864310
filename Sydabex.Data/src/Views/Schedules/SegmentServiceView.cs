/*
 * Describes the service set up on a schedule segment: client-vendor, service group and vendor
 * company ids, as-found and as-left standard groups, notes, service level details, document
 * references and an option count.
 */
using System.Diagnostics.CodeAnalysis;

namespace Sydabex.Data.Views.Schedules;

[SuppressMessage("ReSharper", "VirtualMemberCallInConstructor")]
public class SegmentServiceView
{
    public int ScheduleSegmentId { get; set; }

    public int? ClientVendorId { get; set; }

    public int? ServiceGroupId { get; set; }

    public string ServiceType { get; set; }

    public int? VendorCompanyId { get; set; }

    public int? AsFoundStandardGroupId { get; set; }

    public int? AsLeftStandardGroupId { get; set; }

    public bool AllowVendorSelectSpecifications { get; set; }

    public string? ServiceNotes { get; set; }

    public int? ServiceLevelId { get; set; }

    /// <summary>
    /// Plain int, unlike the nullable ids around it, so it always holds a number.
    /// </summary>
    public int OptionCount { get; set; }

    public string? ServiceLevelName { get; set; }

    public string? ServiceLevelCode { get; set; }

    public string? DocumentNumber { get; set; }

    public string? DocumentSection { get; set; }
}
