/*
 * An agreement id read together with its PO number and secondary PO number.
 */
namespace ServiceOrderCommon.Storage.Repositories.Agreements.Views
{
  public sealed class MasterAgreementView
  {
    public int ServiceAgreementId { get; set; }
    public string PONumber { get; set; }
    public string SecondaryPoNumber { get; set; }
  }
}
