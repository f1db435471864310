/*
 * Service settings of one schedule segment: client vendor, group, type, vendor, technician,
 * standard groups, level details, option count, and the agreement's PO number.
 */
namespace ServiceOrderCommon.Storage.Repositories.Schedules.Views
{
  public class SegmentServiceView
  {
    public int ScheduleSegmentId { get; set; }
    public int? ClientVendorId { get; set; }
    public int? ServiceGroupId { get; set; }
    public string ServiceType { get; set; }
    public int? VendorCompanyId { get; set; }
    public int? TechnicianId { get; set; }
    public int? AsFoundStandardGroupId { get; set; }
    public int? AsLeftStandardGroupId { get; set; }
    public bool AllowVendorSelectSpecifications { get; set; }
    public string ServiceNotes { get; set; }
    public int? ServiceLevelId { get; set; }
    public int OptionCount { get; set; }
    public string ServiceLevelName { get; set; }
    public string ServiceLevelCode { get; set; }
    public string DocumentNumber { get; set; }
    public string DocumentSection { get; set; }

    /// <summary>
    /// The pricing and agreement ids are nullable, so a segment may have neither a pricing nor an
    /// agreement link.
    /// </summary>
    public int? ServicePricingId { get; set; }
    public int? ServiceAgreementId { get; set; }
    public int? ServiceAgreementItemId { get; set; }
    public string ServiceAgreementPoNumber { get; set; }
  }
}
