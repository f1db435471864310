/*
 * Sealed site of a company, flagged as a service center or not, with its time-zone offset in
 * minutes.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Companies
{
  public sealed class Site : BaseServiceOrderCommonEntity<int>
  {
    public int CompanyId { get; set; }
    public bool IsServiceCenter { get; set; }
    public int TimeZoneOffsetMinutes { get; set; }
  }
}
