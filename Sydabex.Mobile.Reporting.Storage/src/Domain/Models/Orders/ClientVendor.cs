using Sydabex.Core.Entity;
using System.Collections.Generic;

namespace Sydabex.Mobile.Reporting.Domain.Models.Orders
{
    /// <summary>
    /// The client of a vendor company, with the account number the client has there.
    /// </summary>
    public class ClientVendor : BaseEntity
    {
        public int VendorCompanyId { get; set; }

        public string ClientAccountNumberText { get; set; }

        public virtual ICollection<ServiceOrder> ServiceOrders { get; set; }
    }
}
