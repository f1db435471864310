/*
 * Links one service option id to an agreement item, with the item also reachable as a navigation
 * property.
 */
using Sydabex.Core.Lib;

namespace ServiceOrderCommon.Domain.Models.Agreements
{
  public class ServiceAgreementOption : BaseServiceOrderCommonEntity<int>
  {
    public int ServiceAgreementItemId { get; set; }

    public virtual ServiceAgreementItem ServiceAgreementItem { get; set; }

    public int ServiceOptionId { get; set; }
  }
}
