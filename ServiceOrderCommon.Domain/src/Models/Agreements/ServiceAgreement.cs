/*
 * Integer-keyed agreement entity carrying a primary and a secondary purchase-order number.
 */
using Sydabex.Core.Lib;
namespace ServiceOrderCommon.Domain.Models.Agreements
{
  public class ServiceAgreement : BaseServiceOrderCommonEntity<int>
  {
    public string PoNumber { get; set; }
    public string SecondaryPoNumber { get; set; }
  }
}
