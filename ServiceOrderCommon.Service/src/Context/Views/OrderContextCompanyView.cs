/*
 * Company data held by the order context; OrderPaymentEventHandler reads its Id as the current
 * company.
 */
namespace ServiceOrderCommon.Service.Context.Views
{
    public sealed class OrderContextCompanyView
    {
        public int Id { get; set; }
        public bool IncludeSydabexSpecifications { get; set; }
        public bool LimitToolBySite { get; set; }
        public bool IsSponsored { get; set; }
    }
}
