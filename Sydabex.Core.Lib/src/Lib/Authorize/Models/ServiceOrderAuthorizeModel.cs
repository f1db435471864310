using Sydabex.Core.Lib.Enums;

namespace Sydabex.Core.Lib.Authorize.Models
{
    /// <summary>
    /// The parties and status of an order, mapped from the order views.
    /// </summary>
    public class ServiceOrderAuthorizeModel
    {
        public int ClientCompanyId { get; set; }
        public int VendorCompanyId { get; set; }
        public bool VendorIsSponsored { get; set; }
        public ServiceOrderStatus OrderStatus { get; set; }
    }
}
